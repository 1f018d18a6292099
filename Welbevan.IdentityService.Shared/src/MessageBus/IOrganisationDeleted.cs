namespace Welbevan.IdentityService.Shared.MessageBus
{
    /// <summary>
    /// Message contract of <see cref="OrganisationDeleted"/>.
    /// </summary>
    public interface IOrganisationDeleted
    {
        Organisation OrganisationOld { get; set; }
    }
}
