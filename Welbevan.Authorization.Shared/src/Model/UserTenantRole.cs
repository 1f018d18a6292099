using System;

namespace Welbevan.Authorization.Shared.Model
{
    /// <summary>
    /// One stored role held by a user within a single tenant.
    /// </summary>
    public class UserTenantRole
    {
        public Guid UserTenantRoleId { get; set; }
        public Guid UserId { get; set; }
        public Guid TenantId { get; set; }
        public string Role { get; set; }
    }
}
