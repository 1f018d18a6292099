namespace Welbevan.IdentityService.Shared.MessageBus
{
    /// <summary>
    /// Message contract of <see cref="UserTenantRoleDeleted"/>.
    /// </summary>
    public interface IUserTenantRoleDeleted
    {
        UserTenantRole UserTenantRoleOld { get; set; }
    }
}
