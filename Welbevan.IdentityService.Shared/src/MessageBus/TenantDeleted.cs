/*
 * Carries the deleted Tenant; TenantOld is null until assigned.
 */
namespace Welbevan.IdentityService.Shared.MessageBus
{
    public class TenantDeleted : ITenantDeleted
    {
        public Tenant TenantOld { get; set; } = null!;
    }
}
