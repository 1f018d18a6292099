using System;
using System.Collections.Generic;

namespace Welbevan.Authorization.Shared.ApiDto
{
    /// <summary>
    /// Batch of per-user role changes, all applied within one tenant.
    /// </summary>
    public class TenantRoleUpdate
    {
        public Guid TenantId { get; set; }
        public List<PermissionModification> Modifications { get; set; }
    }
}
