using System.Collections.Generic;
using Welbevan.Authorization.Shared.Model;

namespace Welbevan.Authorization.Shared
{
    /// <summary>
    /// Source of role definitions; separate read and modify roles exist for each scope: user,
    /// tenant and organisation.
    /// </summary>
    public interface IRoleRepository
    {
        IEnumerable<Role> GetRoles();
        IEnumerable<RoleGroup> GetRoleGroups();
        /// <summary>
        /// Roles that root support access may exercise.
        /// </summary>
        IEnumerable<Role> GetRolesAllowedByRootSupportAccess();
        Role GetPermissionModifyRole();
        Role GetTenantPermissionModifyRole();
        Role GetOrganisationPermissionModifyRole();
        Role GetPermissionReadRole();
        Role GetTenantPermissionReadRole();
        Role GetOrganisationPermissionReadRole();
    }
}
