/*
 * Carries the deleted UserRole; UserRoleOld is null until assigned.
 */
namespace Welbevan.IdentityService.Shared.MessageBus
{
    public class UserRoleDeleted : IUserRoleDeleted
    {
        public UserRole UserRoleOld { get; set; } = null!;
    }
}
