namespace Welbevan.IdentityService.Shared.MessageBus
{
    /// <summary>
    /// Message contract of <see cref="SynchronizeOrganisations"/>.
    /// </summary>
    public interface ISynchronizeOrganisations
    {
        string SynchronisationId { get; set; }
    }
}
