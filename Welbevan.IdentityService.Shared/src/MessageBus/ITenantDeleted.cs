namespace Welbevan.IdentityService.Shared.MessageBus
{
    /// <summary>
    /// Message contract of <see cref="TenantDeleted"/>.
    /// </summary>
    public interface ITenantDeleted
    {
        Tenant TenantOld { get; set; }
    }
}
