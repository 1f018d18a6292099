/*
 * Carries an organisation's old and new snapshots; SynchronisationId defaults to an empty string,
 * not null.
 */
namespace Welbevan.IdentityService.Shared.MessageBus
{
    public class OrganisationUpdated : IOrganisationUpdated
    {
        public Organisation OrganisationOld { get; set; } = null!;
        public Organisation OrganisationNew { get; set; } = null!;
        public string SynchronisationId { get; set; } = string.Empty;
    }
}
