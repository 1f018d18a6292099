/*
 * Carries a newly created UserRole; UserRoleNew is null until assigned.
 */
namespace Welbevan.IdentityService.Shared.MessageBus
{
    public class UserRoleCreated : IUserRoleCreated
    {
        public UserRole UserRoleNew { get; set; } = null!;
    }
}
