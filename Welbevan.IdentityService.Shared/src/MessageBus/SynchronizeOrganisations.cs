/*
 * Carries only a SynchronisationId, which defaults to an empty string, not null.
 */
namespace Welbevan.IdentityService.Shared.MessageBus
{
    public class SynchronizeOrganisations : ISynchronizeOrganisations
    {
        public string SynchronisationId { get; set; } = string.Empty;
    }
}
