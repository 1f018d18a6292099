/*
 * Links one user to one tenant with an optional role string, keyed by its own Guid.
 */
using System;

namespace Welbevan.IdentityService.Shared.MessageBus
{
    public class UserTenantRole
    {
        public Guid UserTenantRoleId { get; set; }
        public Guid UserId { get; set; }
        public Guid TenantId { get; set; }
        public string? Role { get; set; }
    }
}
