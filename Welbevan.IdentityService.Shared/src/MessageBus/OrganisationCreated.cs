/*
 * Carries a newly created Organisation; OrganisationNew is null until assigned.
 */
namespace Welbevan.IdentityService.Shared.MessageBus
{
    public class OrganisationCreated : IOrganisationCreated
    {
        public Organisation OrganisationNew { get; set; } = null!;
    }
}
