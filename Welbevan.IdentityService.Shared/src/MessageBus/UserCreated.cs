/*
 * Carries a newly created User; UserNew is null until assigned.
 */
namespace Welbevan.IdentityService.Shared.MessageBus
{
    public class UserCreated : IUserCreated
    {
        public User UserNew { get; set; } = null!;
    }
}
