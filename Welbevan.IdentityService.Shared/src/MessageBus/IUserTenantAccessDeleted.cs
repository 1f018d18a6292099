namespace Welbevan.IdentityService.Shared.MessageBus
{
    /// <summary>
    /// Message contract of <see cref="UserTenantAccessDeleted"/>.
    /// </summary>
    public interface IUserTenantAccessDeleted
    {
        UserTenantAccess UserTenantAccessOld { get; set; }
    }
}
