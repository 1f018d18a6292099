/*
 * Carries a newly created tenant access; the property is null until assigned.
 */
namespace Welbevan.IdentityService.Shared.MessageBus
{
    public class UserTenantAccessCreated : IUserTenantAccessCreated
    {
        public UserTenantAccess UserTenantAccessNew { get; set; } = null!;
    }
}
