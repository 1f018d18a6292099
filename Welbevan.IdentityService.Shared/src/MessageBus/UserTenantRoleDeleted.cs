/*
 * Carries the deleted tenant role link; the property is null until assigned.
 */
namespace Welbevan.IdentityService.Shared.MessageBus
{
    public class UserTenantRoleDeleted : IUserTenantRoleDeleted
    {
        public UserTenantRole UserTenantRoleOld { get; set; } = null!;
    }
}
