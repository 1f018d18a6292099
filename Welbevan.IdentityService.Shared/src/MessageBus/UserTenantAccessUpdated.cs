/*
 * Carries a tenant access before and after a change; both properties start null.
 */
namespace Welbevan.IdentityService.Shared.MessageBus
{
    public class UserTenantAccessUpdated : IUserTenantAccessUpdated
    {
        public UserTenantAccess UserTenantAccessOld { get; set; } = null!;
        public UserTenantAccess UserTenantAccessNew { get; set; } = null!;
    }
}
