namespace Welbevan.IdentityService.Shared.MessageBus
{
    /// <summary>
    /// Message contract of <see cref="UserOrganisationRoleUpdated"/>.
    /// </summary>
    public interface IUserOrganisationRoleUpdated
    {
        UserOrganisationRole UserOrganisationRoleOld { get; set; }
        UserOrganisationRole UserOrganisationRoleNew { get; set; }
    }
}
