/*
 * Carries a newly created Tenant; TenantNew is null until assigned.
 */
namespace Welbevan.IdentityService.Shared.MessageBus
{
    public class TenantCreated : ITenantCreated
    {
        public Tenant TenantNew { get; set; } = null!;
    }
}
