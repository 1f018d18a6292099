/*
 * Carries the deleted Organisation; OrganisationOld is null until assigned.
 */
namespace Welbevan.IdentityService.Shared.MessageBus
{
    public class OrganisationDeleted : IOrganisationDeleted
    {
        public Organisation OrganisationOld { get; set; } = null!;
    }
}
