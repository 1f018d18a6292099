/*
 * Carries a tenant role link before and after a change; both start null.
 */
namespace Welbevan.IdentityService.Shared.MessageBus
{
    public class UserTenantRoleUpdated : IUserTenantRoleUpdated
    {
        public UserTenantRole UserTenantRoleOld { get; set; } = null!;
        public UserTenantRole UserTenantRoleNew { get; set; } = null!;
    }
}
