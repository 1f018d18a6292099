/*
 * Carries a UserRole before and after a change; both start null.
 */
namespace Welbevan.IdentityService.Shared.MessageBus
{
    public class UserRoleUpdated : IUserRoleUpdated
    {
        public UserRole UserRoleOld { get; set; } = null!;
        public UserRole UserRoleNew { get; set; } = null!;
    }
}
