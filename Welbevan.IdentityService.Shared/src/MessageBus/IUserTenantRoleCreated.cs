namespace Welbevan.IdentityService.Shared.MessageBus
{
    /// <summary>
    /// Message contract of <see cref="UserTenantRoleCreated"/>.
    /// </summary>
    public interface IUserTenantRoleCreated
    {
        UserTenantRole UserTenantRoleNew { get; set; }
    }
}
