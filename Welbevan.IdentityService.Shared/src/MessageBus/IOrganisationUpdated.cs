namespace Welbevan.IdentityService.Shared.MessageBus
{
    /// <summary>
    /// Message contract of <see cref="OrganisationUpdated"/>.
    /// </summary>
    public interface IOrganisationUpdated
    {
        Organisation OrganisationOld { get; set; }
        Organisation OrganisationNew { get; set; }
        string SynchronisationId { get; set; }
    }
}
