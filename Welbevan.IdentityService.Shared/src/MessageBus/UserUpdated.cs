/*
 * Carries a User before and after a change; both start null.
 */
namespace Welbevan.IdentityService.Shared.MessageBus
{
    public class UserUpdated : IUserUpdated
    {
        public User UserOld { get; set; } = null!;
        public User UserNew { get; set; } = null!;
    }
}
