namespace Welbevan.IdentityService.Shared.MessageBus
{
    /// <summary>
    /// Message contract of <see cref="UserTenantRoleUpdated"/>.
    /// </summary>
    public interface IUserTenantRoleUpdated
    {
        UserTenantRole UserTenantRoleOld { get; set; }
        UserTenantRole UserTenantRoleNew { get; set; }
    }
}
