namespace Welbevan.IdentityService.Shared.MessageBus
{
    /// <summary>
    /// Message contract of <see cref="OrganisationCreated"/>.
    /// </summary>
    public interface IOrganisationCreated
    {
        Organisation OrganisationNew { get; set; }
    }
}
