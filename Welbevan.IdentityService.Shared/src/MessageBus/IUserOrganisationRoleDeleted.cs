namespace Welbevan.IdentityService.Shared.MessageBus
{
    /// <summary>
    /// Message contract of <see cref="UserOrganisationRoleDeleted"/>.
    /// </summary>
    public interface IUserOrganisationRoleDeleted
    {
        UserOrganisationRole UserOrganisationRoleOld { get; set; }
    }
}
