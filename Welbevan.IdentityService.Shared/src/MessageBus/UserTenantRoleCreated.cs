/*
 * Carries a newly created tenant role link; the property is null until assigned.
 */
namespace Welbevan.IdentityService.Shared.MessageBus
{
    public class UserTenantRoleCreated : IUserTenantRoleCreated
    {
        public UserTenantRole UserTenantRoleNew { get; set; } = null!;
    }
}
