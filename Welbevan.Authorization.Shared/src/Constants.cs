using System;

namespace Welbevan.Authorization.Shared
{
    public static class Constants
    {
        public const string PermissionsController = "Permissions";
        public const string PermissionsListAction = "List";
        public const string OrganisationPermissionsAction = "OrganisationPermissions";
        public const string TenantPermissionsAction = "TenantPermissions";
        public const string UserRolesAction = "UserRoles";
        public const string OrganisationRolesAction = "OrganisationRoles";
        public const string TenantRolesAction = "TenantRoles";



        /// <summary>
        /// Each route is the controller name joined with its action name by a slash.
        /// </summary>
        public const string PermissionsRoute = "Permissions";
        public const string PermissionsListRoute = "Permissions/List";
        public const string OrganisationPermissionsRoute = "Permissions/OrganisationPermissions";
        public const string TenantPermissionsRoute = "Permissions/TenantPermissions";
        public const string UserRolesRoute = "Permissions/UserRoles";
        public const string OrganisationRolesRoute = "Permissions/OrganisationRoles";
        public const string TenantRolesRoute = "Permissions/TenantRoles";

        /// <summary>
        /// Builds the query for one user; a missing tenant or organisation id is sent as an empty
        /// value, not omitted, e.g.
        /// "Permissions?userId=&lt;id&gt;&amp;tenantId=&amp;organisationId=".
        /// </summary>
        public static string GetPermissionsRoute(Guid userId, Guid? tenantId, Guid? organisationId)
        {
            var tenantIdString = tenantId.HasValue ? tenantId.Value.ToString() : string.Empty;
            var organisationIdString = organisationId.HasValue ? organisationId.Value.ToString() : string.Empty;
            // Guid formats in the default "D" form here, so ids need no URL escaping.
            return $"{PermissionsRoute}{string.Format("?{0}={1}&{2}={3}&{4}={5}", "userId", userId, "tenantId", tenantIdString, "organisationId", organisationIdString)}";
        }
    }
}
