using System.Collections.Generic;

namespace Welbevan.Authorization.Shared.ApiDto
{
    /// <summary>
    /// Batch of per-user role changes at user scope, with no tenant or organisation id.
    /// </summary>
    public class UserRoleUpdate
    {
        public List<PermissionModification> Modifications { get; set; }
    }
}
