/*
 * Route strings for an HTTP API, plus the rules for which characters a user name may contain. Base
 * paths and path segments are const strings. Some of them are combined into route templates with
 * placeholders such as {tenantId} and {organisationId:guid}. The static methods build concrete
 * paths from the same pieces by inserting Guids, user names, limits and encoded dates. Private
 * segment constants are shared by a template and its builder method, so changing one segment
 * changes both forms. There is no state: every member is a const or a pure static method.
 */
using System;
using System.Globalization;
using System.Web;
using Welbevan.IdentityService.Shared.ApiDto.Enum;

namespace Welbevan.IdentityService.Shared
{
    /// <summary>
    /// Every member is const or static, so callers reach it through the type name and never need an
    /// instance.
    /// </summary>
    public class Constants
    {
        public const string ExternalProviderRoute = "api/ExternalProvider";
        public const string LoginLogRoute = "api/LoginLog";
        public const string MfaInvoiceRoute = "api/MfaInvoice";
        public const string CustomerPortalContingentInvoiceRoute = "api/CustomerPortalInvoice/TotalUsers";
        public const string CustomerPortalByUserInvoiceRoute = "api/CustomerPortalInvoice/UsersWithActivity";
        public const string MigrationRoute = "api/Migration";
        public const string MigrateTenantWithUser = "Tenant";
        /// <summary>
        /// Joins the base and the segment into "api/Migration/Tenant".
        /// </summary>
        public const string MigrateTenantWithUserRoute = MigrationRoute + "/" + MigrateTenantWithUser;
        public const string OrganisationPublicRoute = "api/OrganisationPublic";
        public const string OwnerOrganisation = "OwnerOrganisation";
        public const string OrganisationRoute = "api/Organisation";
        /// <summary>
        /// The same string as OrganisationRoute; listing organisations uses the bare base path.
        /// </summary>
        public const string GetOrganisations = OrganisationRoute;
        public const string OrganisationAddressMappingRoute = "AddressMapping";
        /// <summary>
        /// Gives "api/Organisation/AddressMapping".
        /// </summary>
        public const string GetOrganisationAddressMappings = OrganisationRoute + "/" + OrganisationAddressMappingRoute;
        public const string OrganisationAdministrationInfoRoute = "api/OrganisationAdministrationInfo";
        public const string TenantRoute = "api/Tenant";
        /// <summary>
        /// The same string as TenantRoute; creating a tenant adds no segment to the path.
        /// </summary>
        public const string CreateTenantRoute = TenantRoute;
        /// <summary>
        /// The private segment is reused by GetOrganisationByTenantIdRoute, so the template and the
        /// concrete path stay in step.
        /// </summary>
        private const string _getOrganisationByTenantId = "Organisation";
        /// <summary>
        /// A template relative to the tenant base path, and its {tenantId} has no :guid constraint,
        /// unlike the organisationId templates below. The concrete form is
        /// "api/Tenant/{guid}/Organisation".
        /// </summary>
        public const string GetOrganisationByTenantId = "{tenantId}/" + _getOrganisationByTenantId;
        private const string _getUsersByTenantId = "User";
        public const string GetUsersByTenantId = "{tenantId}/" + _getUsersByTenantId;
        private const string _getUserLoginsByTenantId = "UserLogin";
        public const string GetUserLoginsByTenantId = "{tenantId}/" + _getUserLoginsByTenantId;
        private const string TenantsOfOrganisation = "TenantsOfOrganisation";
        /// <summary>
        /// Gives "TenantsOfOrganisation/{organisationId:guid}"; GetTenantsOfOrganisationRoute fills
        /// the same shape under "api/Tenant/".
        /// </summary>
        public const string GetTenantsOfOrganisation = TenantsOfOrganisation + "/{organisationId:guid}";
        /// <summary>
        /// nameof yields the identifier's own text, so renaming this constant also renames the
        /// route segment.
        /// </summary>
        private const string HasAnyProductiveTenant = nameof(HasAnyProductiveTenant);
        public const string GetHasAnyProductiveTenant = HasAnyProductiveTenant + "/{organisationId:guid}";
        private const string _getExternalProvidersByTenantId = "ExternalProvider";
        public const string GetExternalProvidersByTenantId = "{tenantId}/" + _getExternalProvidersByTenantId;
        /// <summary>
        /// A bare segment with no template; GetInvitedExternalUsersRoute appends it after the
        /// tenant id.
        /// </summary>
        public const string GetInvitedExternalUsers = "InvitedExternalUsers";
        public const string UserLoginRoute = "api/UserLogin";
        public const string UserTenantAccessRoute = "api/UserTenantAccesses";
        public const string CreateUserTenantAccessRoute = UserTenantAccessRoute;
        public const string UpdateUserTenantAccess = "Update";
        /// <summary>
        /// Gives "api/UserTenantAccesses/Update".
        /// </summary>
        public const string UpdateUserTenantAccessRoute = UserTenantAccessRoute + "/" + UpdateUserTenantAccess;
        public const string UsersPublicRoute = "api/UsersPublic";
        public const string GetUserPublicByName = "UserByName";
        public const string GetRootSupporters = "RootSupporters";
        public const string UsersRoute = "api/Users";
        /// <summary>
        /// Creating and updating a user share "api/Users"; the path alone does not tell the two
        /// apart.
        /// </summary>
        public const string CreateUserRoute = UsersRoute;
        public const string UpdateUserRoute = UsersRoute;
        public const string ClientsRoute = "api/Clients";
        /// <summary>
        /// Gives "api/Clients/ClientEditorData".
        /// </summary>
        public const string ClientEditorDataRoute = ClientsRoute + "/ClientEditorData";
        public const string ClientHistoryRoute = "api/ClientHistory";
        public const string UserHistoryRoute = "api/UserHistory";
        /// <summary>
        /// The password validator cuts a user name at the first occurrence of this character and
        /// treats the part before it as the name without its organisation token.
        /// </summary>
        public const char UserNameOrganisationTokenSeperator = '.';
        /// <summary>
        /// These two characters are also appended into AllowedUserNameCharacters, so they belong to
        /// the full allowed set.
        /// </summary>
        public const string AllowedUserNameCharactersButNotBeginOrEnd = "-_";
        /// <summary>
        /// The full allowed set: ASCII letters, digits, '.', '-', '_' and the six umlaut letters.
        /// '.' is included, so the organisation token separator is itself a legal character.
        /// </summary>
        public const string AllowedUserNameCharacters = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789" + "." + AllowedUserNameCharactersButNotBeginOrEnd + "äöüÄÖÜ";
        /// <summary>
        /// Like the builders for password reset, organisation details and user lists, this has no
        /// "api/" prefix.
        /// </summary>
        public const string UserListRoute = "Users";
        public static string GetAvailableExternalProvidersForOrganisation(Guid organisationId) => ExternalProviderRoute + $"/LookupByOrganisation/{organisationId}";
        /// <summary>
        /// With limit 10 the result is "api/LoginLog/{userId}/10". A null limit gives
        /// "api/LoginLog/{userId}" with no trailing slash.
        /// </summary>
        public static string GetLoginLogsByIdRoute(Guid userId, int? limit = null)
            => $"{LoginLogRoute}/{userId}" + (limit.HasValue ? "/" + limit.Value : string.Empty);
        /// <summary>
        /// Both bounds go through GetIso8601DateString. The third query key is the text
        /// "userCategory", taken from nameof, and its value is the enum's ToString form, normally
        /// the member name. The path ends in "/" before "?".
        /// </summary>
        public static string GetMfaInvoiceStatsByDateRangeRoute(DateTimeOffset startInclusive, DateTimeOffset endExclusive, UserCategory userCategory)
            => $"{MfaInvoiceRoute}/?startInclusive={GetIso8601DateString(startInclusive)}&endExclusive={GetIso8601DateString(endExclusive)}&{nameof(userCategory)}={userCategory}";
        /// <summary>
        /// The same date handling as the MFA route, but built on CustomerPortalByUserInvoiceRoute
        /// and without a user category parameter.
        /// </summary>
        public static string GetCustomerPortalEffectiveInvoiceStatsByDateRangeRoute(DateTimeOffset startInclusive, DateTimeOffset endExclusive)
            => $"{CustomerPortalByUserInvoiceRoute}/?startInclusive={GetIso8601DateString(startInclusive)}&endExclusive={GetIso8601DateString(endExclusive)}";
        public static string GetOrganisationPublicRoute(Guid organisationId) => $"{OrganisationPublicRoute}/{organisationId}";
        /// <summary>
        /// Ends with a trailing "/", giving "api/OrganisationPublic/OwnerOrganisation/{userId}/".
        /// </summary>
        public static string GetOwnerOrganisationPublicByUserId(Guid userId) => $"{OrganisationPublicRoute}/{OwnerOrganisation}/{userId}/";
        /// <summary>
        /// Ends with a trailing "/", unlike GetOrganisationPublicRoute.
        /// </summary>
        public static string GetOrganisationById(Guid organisationId) => $"{OrganisationRoute}/{organisationId}/";
        public static string GetTenantByIdRoute(Guid tenantId) => TenantRoute + $"/{tenantId}";
        /// <summary>
        /// The concrete form of GetOrganisationByTenantId under TenantRoute:
        /// "api/Tenant/{tenantId}/Organisation".
        /// </summary>
        public static string GetOrganisationByTenantIdRoute(Guid tenantId) => $"{TenantRoute}/{tenantId}/{_getOrganisationByTenantId}";
        /// <summary>
        /// The concrete form of GetTenantsOfOrganisation:
        /// "api/Tenant/TenantsOfOrganisation/{organisationId}".
        /// </summary>
        public static string GetTenantsOfOrganisationRoute(Guid organisationId) => $"{TenantRoute}/{TenantsOfOrganisation}/{organisationId}";
        public static string GetHasAnyProductiveTenantRoute(Guid organisationId) => $"{TenantRoute}/{HasAnyProductiveTenant}/{organisationId}";
        public static string GetUserLoginsOfTenantRoute(Guid tenantId) => $"{TenantRoute}/{tenantId}/{_getUserLoginsByTenantId}";
        public static string GetExternalProvidersOfTenantRoute(Guid tenantId) => $"{TenantRoute}/{tenantId}/{_getExternalProvidersByTenantId}";
        public static string GetInvitedExternalUsersRoute(Guid tenantId) => $"{TenantRoute}/{tenantId}/{GetInvitedExternalUsers}";
        public static string GetUsersByTenantIdRoute(Guid tenantId) => TenantRoute + $"/{tenantId}/" + _getUsersByTenantId;
        public static string GetUserLoginsRouteById(Guid userId) => UserLoginRoute + $"/{userId}";
        /// <summary>
        /// Gives "api/UserLogin/{userId}/{externalProviderId}/{providerKey}", with providerKey
        /// appended as given.
        /// </summary>
        public static string ExistsExternalProviderIdToKeyRoute(Guid userId, Guid externalProviderId, string providerKey) => UserLoginRoute + $"/{userId}/{externalProviderId}/{providerKey}";
        /// <summary>
        /// Produces exactly the same path as DeleteUserTenantAccessRoute; only the caller decides
        /// which operation the path is used for.
        /// </summary>
        public static string GetUserTenantAccessForUserForTenantRoute(Guid userId, Guid tenantId) => UserTenantAccessRoute + $"/{userId}/{tenantId}";
        public static string DeleteUserTenantAccessRoute(Guid userId, Guid tenantId) => UserTenantAccessRoute + $"/{userId}/{tenantId}";
        public static string GetUserPublicByIdRoute(Guid userId) => UsersPublicRoute + $"/{userId}";
        /// <summary>
        /// Gives "api/UsersPublic/UserByName/" followed by userName as given.
        /// </summary>
        public static string GetUserPublicByUserNameRoute(string userName) => UsersPublicRoute + $"/{GetUserPublicByName}/" + userName;
        public static string GetRootSupportersRoute() => UsersPublicRoute + $"/{GetRootSupporters}";
        public static string GetUserByIdRoute(Guid userId) => UsersRoute + $"/{userId}";
        /// <summary>
        /// The same shape as GetUserByIdRoute, "api/Users/{x}", so an id and a user name share one
        /// path position.
        /// </summary>
        public static string GetUserByUserNameRoute(string userName) => UsersRoute + $"/{userName}";
        public static string DeleteUserRoute(Guid userId) => UsersRoute + $"/{userId}";
        public static string GetClientRoute(Guid clientId) => ClientsRoute + $"/{clientId}";
        /// <summary>
        /// Unlike the other client route, the tenant id goes in the query string:
        /// "api/Clients?tenantId={tenantId}".
        /// </summary>
        public static string GetClients(Guid tenantId) => ClientsRoute + $"?tenantId={tenantId}";
        public static string GetUserHistoryRoute(Guid userId) => UserHistoryRoute + $"/{userId}";
        /// <summary>
        /// No "api/" prefix; the path starts directly with "PasswordReset/".
        /// </summary>
        public static string GetChangePasswordOtherRoute(Guid systemUserId) => $"PasswordReset/ChangePasswordForm/{systemUserId}";
        public static string GetOrganisationDetailRoute(Guid organisationId) => $"Organisation/Details/{organisationId}";
        public static string GetUserListRoute(Guid? organisationId)
        {
            // A null id becomes an empty string, so the result is "Users?organisationId=" with an
            // empty value rather than plain "Users". Guid.ToString() uses the hyphenated "D"
            // format.
            var organisationIdString = organisationId.HasValue ? organisationId.Value.ToString() : string.Empty;
            return $"Users?organisationId={organisationIdString}";
        }

        public static string GetUserProfileRoute(Guid userId) => $"Users/Detail/{userId}";

        /// <summary>
        /// Returns an empty string for null. Otherwise it formats with "o", the round-trip ISO 8601
        /// form that includes the offset. InvariantCulture keeps the output the same under any
        /// thread culture. UrlEncode escapes characters such as '+' and ':', so a positive offset
        /// is not read back as a space in the query string.
        /// </summary>
        private static string GetIso8601DateString(DateTimeOffset? date)
        {
            var result = string.Empty;
            if (date != null)
            {
                result = HttpUtility.UrlEncode(date.Value.ToString("o", 
CultureInfo.InvariantCulture));
            }

            return result;
        }
    }
}
