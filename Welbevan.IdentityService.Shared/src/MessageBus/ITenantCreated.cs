namespace Welbevan.IdentityService.Shared.MessageBus
{
    /// <summary>
    /// Message contract of <see cref="TenantCreated"/>.
    /// </summary>
    public interface ITenantCreated
    {
        Tenant TenantNew { get; set; }
    }
}
