namespace Welbevan.IdentityService.Shared.MessageBus
{
    /// <summary>
    /// Message contract of <see cref="UserTenantAccessCreated"/>.
    /// </summary>
    public interface IUserTenantAccessCreated
    {
        UserTenantAccess UserTenantAccessNew { get; set; }
    }
}
