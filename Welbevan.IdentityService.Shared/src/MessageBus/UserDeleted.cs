/*
 * Carries the deleted User; UserOld is null until assigned.
 */
namespace Welbevan.IdentityService.Shared.MessageBus
{
    public class UserDeleted : IUserDeleted
    {
        public User UserOld { get; set; } = null!;
    }
}
