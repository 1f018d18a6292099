namespace Welbevan.IdentityService.Shared.MessageBus
{
    /// <summary>
    /// Message contract of <see cref="UserTenantAccessUpdated"/>.
    /// </summary>
    public interface IUserTenantAccessUpdated
    {
        UserTenantAccess UserTenantAccessOld { get; set; }
        UserTenantAccess UserTenantAccessNew { get; set; }
    }
}
