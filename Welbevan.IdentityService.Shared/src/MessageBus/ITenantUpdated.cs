namespace Welbevan.IdentityService.Shared.MessageBus
{
    /// <summary>
    /// Message contract of <see cref="TenantUpdated"/>.
    /// </summary>
    public interface ITenantUpdated
    {
        Tenant TenantOld { get; set; }
        Tenant TenantNew { get; set; }
        string SynchronisationId { get; set; }
    }
}
