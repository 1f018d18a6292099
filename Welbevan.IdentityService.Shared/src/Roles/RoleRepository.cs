/*
 * Defines the permission roles as string identifiers and Role objects with display names and a
 * RoleContext. Each static Role field is built through CreateRole, which also appends it to one
 * shared static list, so GetRoles returns all roles in declaration order. Role groups are built
 * lazily per instance from those same static roles. The remaining methods select roles by context
 * or name which role controls reading and changing permissions at each scope.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welbevan.Authorization.Shared;
using Welbevan.Authorization.Shared.Model;

namespace Welbevan.IdentityService.Shared.Roles
{
    public class RoleRepository : IRoleRepository
    {
        public const string Migrate = "Migrate";
        public const string TenantRead = "Tenant.Read";
        public const string TenantCreate = "Tenant.Create";
        public const string OrganisationRead = "Organisation.Read";
        public const string OrganisationCreate = "Organisation.Create";
        public const string UsersManage = "Users.Manage";
        public const string AllowedOriginManage = "AllowedOrigins.Manage";
        public const string WarningContactsManage = "WarningContacts.Manage";
        public const string DiscoveryManage = "Discovery.Manage";
        public const string StatisticRead = "Statistic.Read";

        public const string OrganisationUsersManage = "OrganisationUsers.Manage";
        public const string OrganisationFamilyUsersManage = "OrganisationFamilyUsers.Manage";
        public const string OrganisationLoginManage = "OrganisationLogin.Manage";
        public const string OrganisationAndTenantsManage = "OrganisationAndTenants.Manage";
        public const string OrganisationStatisticRead = "OrganisationStatistic.Read";

        public const string TenantManage = "Tenant.Manage";


        /// <summary>
        /// Must stay declared above the Role fields, because static initialisers run in textual
        /// order and CreateRole adds to this list. Moved below them, it would still be null during
        /// type initialisation and the type would fail to load.
        /// </summary>
        private static readonly List<Role> _roles = new List<Role>();
        /// <summary>
        /// Built on the first GetRoleGroups call, after all static Role fields exist. Lazy's
        /// default mode lets only one thread run CreateRoleGroups, but each repository instance
        /// builds its own list.
        /// </summary>
        private readonly Lazy<List<RoleGroup>> _roleGroups = new Lazy<List<RoleGroup>>(CreateRoleGroups);

        /// <summary>
        /// The identifier is the distinguishing key; display names repeat, for example "Lesen" and
        /// "Verwalten" each belong to more than one role.
        /// </summary>
        public static readonly Role MigrateRole = CreateRole(Migrate, "Migration");
        public static readonly Role TenantReadRole = CreateRole(TenantRead, "Lesen");
        public static readonly Role TenantCreateRole = CreateRole(TenantCreate, "Verwalten");
        public static readonly Role OrganisationReadRole = CreateRole(OrganisationRead, "Lesen");
        public static readonly Role OrganisationCreateRole = CreateRole(OrganisationCreate, "Verwalten");
        public static readonly Role UsersManageRole = CreateRole(UsersManage, "Verwalten");
        public static readonly Role AllowedOriginsManageRole = CreateRole(AllowedOriginManage, "CORS Verwalten");
        public static readonly Role WarningContactsManageRole = CreateRole(WarningContactsManage, "Systemereignisse");
        public static readonly Role DiscoveryManageRole = CreateRole(DiscoveryManage, "Discovery");
        public static readonly Role StatisticReadRole = CreateRole(StatisticRead, "Statistiken lesen");


        /// <summary>
        /// Roles from here on pass a context explicitly; the ten above default to RoleContext.None.
        /// </summary>
        public static readonly Role OrganisationUsersManageRole = CreateRole(OrganisationUsersManage, "Alle Benutzer verwalten", RoleContext.Organisation);
        public static readonly Role OrganisationFamilyUsersManageRole = CreateRole(OrganisationFamilyUsersManage, "Nur Welbevan Family-Benutzer verwalten", RoleContext.Organisation);
        public static readonly Role OrganisationLoginManageRole = CreateRole(OrganisationLoginManage, "Login Verwalten", RoleContext.Organisation);
        public static readonly Role OrganisationAndTenantsManageRole = CreateRole(OrganisationAndTenantsManage, "Organisation und Mandanten verwalten", RoleContext.Organisation);
        public static readonly Role OrganisationStatisticReadRole = CreateRole(OrganisationStatisticRead, "Statistiken lesen", RoleContext.Organisation);

        public static readonly Role TenantManageRole = CreateRole(TenantManage, "Verwalten", RoleContext.Tenant);

        /// <summary>
        /// The only place roles are created, so every role built here lands in _roles.
        /// </summary>
        private static Role CreateRole(string identifier, string displayName, RoleContext context = RoleContext.None)
        {
            var role = new Role(identifier, displayName, context);
            _roles.Add(role);
            return role;
        }

        private static List<RoleGroup> CreateRoleGroups()
        {
            // Covers all 16 roles, each in exactly one group, ordered None, then Organisation,
            // then Tenant. A new role must be added here as well, or it will not appear in any
            // group. The group name "Statistiken" occurs twice, once per context.
            var roleGroups = new List<RoleGroup>
            {
                new RoleGroup("Organisationen",OrganisationReadRole, OrganisationCreateRole),
                new RoleGroup("Mandanten", MigrateRole, TenantReadRole, TenantCreateRole),
                new RoleGroup("Organisationsunabhängige Rechte", UsersManageRole),
                new RoleGroup("Konfiguration", AllowedOriginsManageRole, WarningContactsManageRole, DiscoveryManageRole),
                new RoleGroup("Statistiken", StatisticReadRole),

                new RoleGroup("Benutzer", OrganisationUsersManageRole, OrganisationFamilyUsersManageRole),
                new RoleGroup("Organisation", OrganisationLoginManageRole, OrganisationAndTenantsManageRole),
                new RoleGroup("Statistiken", OrganisationStatisticReadRole),

                new RoleGroup("Mandant", TenantManageRole),
            };
            return roleGroups;
        }

        /// <summary>
        /// Returns the shared static list itself rather than a copy.
        /// </summary>
        public IEnumerable<Role> GetRoles()
            => _roles;

        public IEnumerable<RoleGroup> GetRoleGroups()
            => _roleGroups.Value;

        /// <summary>
        /// Filtered again on every enumeration; it yields the five organisation roles plus
        /// TenantManageRole.
        /// </summary>
        public IEnumerable<Role> GetRolesAllowedByRootSupportAccess()
            => _roles.Where(x => x.Context == RoleContext.Tenant || x.Context == RoleContext.Organisation);

        /// <summary>
        /// At each scope the modify role and the read role are the same role.
        /// </summary>
        public Role? GetPermissionModifyRole()
            => UsersManageRole;
        /// <summary>
        /// The tenant scope has no permission role, so both tenant accessors return null.
        /// </summary>
        public Role? GetTenantPermissionModifyRole()
            => null;

        public Role? GetOrganisationPermissionModifyRole()
            => OrganisationUsersManageRole;

        public Role GetPermissionReadRole()
            => UsersManageRole;

        public Role? GetTenantPermissionReadRole()
            => null;

        public Role GetOrganisationPermissionReadRole()
            => OrganisationUsersManageRole;
    }
}
