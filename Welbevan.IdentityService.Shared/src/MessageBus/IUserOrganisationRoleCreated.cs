namespace Welbevan.IdentityService.Shared.MessageBus
{
    /// <summary>
    /// Message contract of <see cref="UserOrganisationRoleCreated"/>.
    /// </summary>
    public interface IUserOrganisationRoleCreated
    {
        UserOrganisationRole UserOrganisationRoleNew { get; set; }
    }
}
