/*
 * Carries the deleted tenant access; the property is null until assigned.
 */
namespace Welbevan.IdentityService.Shared.MessageBus
{
    public class UserTenantAccessDeleted : IUserTenantAccessDeleted
    {
        public UserTenantAccess UserTenantAccessOld { get; set; } = null!;
    }
}
