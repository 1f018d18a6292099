/*
 * Carries a tenant's old and new snapshots; SynchronisationId defaults to empty, not null.
 */
namespace Welbevan.IdentityService.Shared.MessageBus
{
    public class TenantUpdated : ITenantUpdated
    {
        public Tenant TenantOld { get; set; } = null!;
        public Tenant TenantNew { get; set; } = null!;
        public string SynchronisationId { get; set; } = string.Empty;
    }
}
