/*
 * Declares the asynchronous operations a caller can run against the identity service, grouped into
 * regions by resource: clients, customer portal invoice, external providers, login, MFA,
 * migration, organisations, permissions, tenants, user activity, users and user tenant access. The
 * comment above each method records its HTTP verb. Reads return a DTO or a list of DTOs, while
 * writes and deletes return a plain Task. Every method ends with an optional RequestOptions and a
 * CancellationToken, both with defaults, so callers can pass only the identifiers or the body. The
 * Client property exposes the wrapper that hands out the HttpRestClient.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Welbevan.IdentityService.Shared.ApiDto.Enum;
using Welbevan.Authorization.Shared.ApiDto;
using Root.Tools.WebClient;
using HistoryLog = Welbevan.IdentityService.Shared.ApiDto.HistoryLog;
using ClientEditorData = Welbevan.IdentityService.Shared.ApiDto.ClientEditorData;
using ClientSmall = Welbevan.IdentityService.Shared.ApiDto.ClientSmall;
using ExternalProvider = Welbevan.IdentityService.Shared.ApiDto.ExternalProvider;
using ExternalProviderSelectionItem = Welbevan.IdentityService.Shared.ApiDto.ExternalProviderSelectionItem;
using GuidIntKeyValuePair = Welbevan.IdentityService.Shared.ApiDto.GuidIntKeyValuePair;
using LoginLog = Welbevan.IdentityService.Shared.ApiDto.LoginLog;
using Organisation = Welbevan.IdentityService.Shared.ApiDto.Organisation;
using OrganisationAddressMapping = Welbevan.IdentityService.Shared.ApiDto.OrganisationAddressMapping;
using OrganisationPublic = Welbevan.IdentityService.Shared.ApiDto.OrganisationPublic;
using Tenant = Welbevan.IdentityService.Shared.ApiDto.Tenant;
using TenantUserInformation = Welbevan.IdentityService.Shared.ApiDto.TenantUserInformation;
using UserLogin = Welbevan.IdentityService.Shared.ApiDto.UserLogin;
using UserMigrationRequest = Welbevan.IdentityService.Shared.ApiDto.UserMigrationRequest;
using UserMigrationResult = Welbevan.IdentityService.Shared.ApiDto.UserMigrationResult;
using User = Welbevan.IdentityService.Shared.ApiDto.User;
using CreateUser = Welbevan.IdentityService.Shared.ApiDto.CreateUser;
using UpdateUser = Welbevan.IdentityService.Shared.ApiDto.UpdateUser;
using UserPublic = Welbevan.IdentityService.Shared.ApiDto.UserPublic;
using UserTenantAccess = Welbevan.IdentityService.Shared.ApiDto.UserTenantAccess;
using UserTenantAccessInfoOrganisationList = Welbevan.IdentityService.Shared.ApiDto.UserTenantAccessInfoOrganisationList;

namespace Welbevan.IdentityService.Client.Interface
{
  using Client = Welbevan.IdentityService.Shared.ApiDto.Client;

  /// <summary>
  /// Most DTO names used here are aliases into the IdentityService shared DTO namespace. C# looks
  /// up an alias before types brought in by a using-namespace directive, so these names keep
  /// meaning the IdentityService types even if Welbevan.Authorization.Shared.ApiDto declares the
  /// same names. The Permissions region types are not aliased and resolve through the imported
  /// namespaces. The Client alias sits inside the namespace block because, at the top of the file,
  /// lookup from this namespace would reach the enclosing namespace Welbevan.IdentityService.Client
  /// first, and Client would name that namespace instead of the DTO.
  /// </summary>
  public interface IIdentityServiceClient
  {
    /// <summary>
    /// Exposes the wrapper whose GetHttpRestClient hands out an HttpRestClient. The property is
    /// also called Client, but type positions such as Task&lt;Client&gt; still resolve to the DTO
    /// alias because type-name lookup ignores properties. Two overload pairs need care.
    /// GetApiOrganisation without an id returns a list, and its Guid? overload returns one
    /// organisation. A literal null argument converts to both RequestOptions and Guid?, so the call
    /// is ambiguous and does not compile. The same happens with GetApiUsers, whose Guid? and string
    /// overloads both accept null. In either case, cast the null or pass a typed variable. New
    /// methods must keep RequestOptions and CancellationToken last, because C# requires optional
    /// parameters to follow required ones.
    /// </summary>
    IIdentityServiceHttpRestClient Client { get; }

    #region Clients

    // GET
    Task<List<HistoryLog>> GetApiClientHistory(Guid? clientId, RequestOptions requestOptions = null, CancellationToken cancellationToken = default);

    // GET
    Task<Client> GetApiClients(Guid? clientId, RequestOptions requestOptions = null, CancellationToken cancellationToken = default);

    // DELETE
    Task DeleteApiClients(Guid? clientId, RequestOptions requestOptions = null, CancellationToken cancellationToken = default);

    // GET
    Task<List<Client>> GetApiClientsByTenantId(Guid? tenantId, RequestOptions requestOptions = null, CancellationToken cancellationToken = default);

    // POST
    Task PostApiClients(Client body, RequestOptions requestOptions = null, CancellationToken cancellationToken = default);

    // PUT
    Task PutApiClients(Client body, RequestOptions requestOptions = null, CancellationToken cancellationToken = default);

    // GET
    Task<ClientEditorData> GetApiClientsClientEditorData(RequestOptions requestOptions = null, CancellationToken cancellationToken = default);

    // GET
    Task<List<ClientSmall>> GetApiClientsSmall(Guid? tenantId, RequestOptions requestOptions = null, CancellationToken cancellationToken = default);

    #endregion

    #region CustomerPortalInvoice

    // GET
    Task<List<GuidIntKeyValuePair>> GetApiCustomerPortalInvoiceTotalUsers(RequestOptions requestOptions = null, CancellationToken cancellationToken = default);

    // GET
    Task<List<GuidIntKeyValuePair>> GetApiCustomerPortalInvoiceUsersWithActivity(DateTimeOffset? startInclusive, DateTimeOffset? endExclusive, RequestOptions requestOptions = null, CancellationToken cancellationToken = default);

    #endregion

    #region ExternalProvider
    // GET
    Task<List<ExternalProviderSelectionItem>> GetApiExternalProvider(Guid? userId, RequestOptions requestOptions = null, CancellationToken cancellationToken = default);

    // GET
    Task<List<ExternalProviderSelectionItem>> GetApiExternalProviderLookupByOrganisation(Guid? organisationId, RequestOptions requestOptions = null, CancellationToken cancellationToken = default);
    #endregion

    #region Login

    // GET
    Task<List<LoginLog>> GetApiLoginLog(Guid? userId, int? limit, RequestOptions requestOptions = null, CancellationToken cancellationToken = default);
    #endregion

    #region Mfa

    // GET
    Task<List<GuidIntKeyValuePair>> GetApiMfaInvoice(DateTimeOffset? startInclusive, DateTimeOffset? endExclusive, UserCategory? userCategory, RequestOptions requestOptions = null, CancellationToken cancellationToken = default);

    #endregion

    #region Migration

    // POST
    Task<UserMigrationResult> PostApiMigrationTenant(UserMigrationRequest body, RequestOptions requestOptions = null, CancellationToken cancellationToken = default);
    #endregion

    #region Organisation

    // GET
    Task<List<Organisation>> GetApiOrganisation(RequestOptions requestOptions = null, CancellationToken cancellationToken = default);

    // GET
    Task<List<OrganisationAddressMapping>> GetApiOrganisationAddressMapping(RequestOptions requestOptions = null, CancellationToken cancellationToken = default);

    // GET
    Task<Organisation> GetApiOrganisation(Guid? organisationId, RequestOptions requestOptions = null, CancellationToken cancellationToken = default);

    // GET
    Task<List<Organisation>> GetApiOrganisationAdministrationInfo(RequestOptions requestOptions = null, CancellationToken cancellationToken = default);

    // GET
    Task<OrganisationPublic> GetApiOrganisationPublic(Guid? organisationId, RequestOptions requestOptions = null, CancellationToken cancellationToken = default);

    // GET
    Task<OrganisationPublic> GetApiOrganisationPublicOwnerOrganisation(Guid? userId, RequestOptions requestOptions = null, CancellationToken cancellationToken = default);

    // GET
    Task<List<User>> GetApiOrganisationsUsers(Guid? organisationId, RequestOptions requestOptions = null, CancellationToken cancellationToken = default);

    #endregion

    #region Permissions

    // GET
    Task<Permission> GetPermissions(Guid? userId, Guid? tenantId, Guid? organisationId, RequestOptions requestOptions = null, CancellationToken cancellationToken = default);

    // POST
    Task<PermissionListResponse> PostPermissionsList(PermissionListRequest body, RequestOptions requestOptions = null, CancellationToken cancellationToken = default);

    // PUT
    Task PutPermissionsUserRoles(UserRoleUpdate body, RequestOptions requestOptions = null, CancellationToken cancellationToken = default);

    // PUT
    Task PutPermissionsOrganisationRoles(OrganisationRoleUpdate body, RequestOptions requestOptions = null, CancellationToken cancellationToken = default);

    // PUT
    Task PutPermissionsTenantRoles(TenantRoleUpdate body, RequestOptions requestOptions = null, CancellationToken cancellationToken = default);
    #endregion

    #region Tenant
    // GET
    Task<Tenant> GetApiTenant(Guid? tenantId, RequestOptions requestOptions = null, CancellationToken cancellationToken = default);

    // POST
    Task PostApiTenant(Tenant body, RequestOptions requestOptions = null, CancellationToken cancellationToken = default);

    // GET
    Task<Organisation> GetApiTenantOrganisation(Guid? tenantId, RequestOptions requestOptions = null, CancellationToken cancellationToken = default);

    // GET
    Task<List<TenantUserInformation>> GetApiTenantUser(Guid? tenantId, RequestOptions requestOptions = null, CancellationToken cancellationToken = default);

    // GET
    Task<List<UserLogin>> GetApiTenantUserLogin(Guid? tenantId, RequestOptions requestOptions = null, CancellationToken cancellationToken = default);

    // POST
    Task PostApiTenantUserLogin(Guid? tenantId, List<UserLogin> body, RequestOptions requestOptions = null, CancellationToken cancellationToken = default);

    // GET
    Task<List<Tenant>> GetApiTenantTenantsOfOrganisation(Guid? organisationId, RequestOptions requestOptions = null, CancellationToken cancellationToken = default);

    // GET
    Task<bool?> GetApiTenantHasAnyProductiveTenant(Guid? organisationId, RequestOptions requestOptions = null, CancellationToken cancellationToken = default);

    // GET
    Task<List<ExternalProvider>> GetApiTenantExternalProvider(Guid? tenantId, RequestOptions requestOptions = null, CancellationToken cancellationToken = default);

    // GET
    Task<List<UserPublic>> GetApiTenantInvitedExternalUsers(Guid? tenantId, RequestOptions requestOptions = null, CancellationToken cancellationToken = default);
    #endregion

    #region UserActivity

    // GET
    Task<List<GuidIntKeyValuePair>> GetApiUserActivity(DateTimeOffset? startInclusive, DateTimeOffset? endExclusive, UserCategory? category, RequestOptions requestOptions = null, CancellationToken cancellationToken = default);

    #endregion

    #region User

    // GET
    Task<List<HistoryLog>> GetApiUserHistory(Guid? userId, RequestOptions requestOptions = null, CancellationToken cancellationToken = default);

    // GET
    Task<List<UserLogin>> GetApiUserLogin(Guid? userId, RequestOptions requestOptions = null, CancellationToken cancellationToken = default);

    // GET
    Task<User> GetApiUsers(Guid? userId, RequestOptions requestOptions = null, CancellationToken cancellationToken = default);

    // GET
    Task<User> GetApiUsers(string userName, RequestOptions requestOptions = null, CancellationToken cancellationToken = default);

    // POST
    Task PostApiUsers(CreateUser body, RequestOptions requestOptions = null, CancellationToken cancellationToken = default);

    // PUT
    Task PutApiUsers(UpdateUser body, RequestOptions requestOptions = null, CancellationToken cancellationToken = default);

    // DELETE
    Task DeleteApiUsers(Guid? id, RequestOptions requestOptions = null, CancellationToken cancellationToken = default);

    // GET
    Task<List<UserPublic>> GetApiUsersPublicRootSupporters(RequestOptions requestOptions = null, CancellationToken cancellationToken = default);

    // GET
    Task<UserPublic> GetApiUsersPublic(Guid? userId, RequestOptions requestOptions = null, CancellationToken cancellationToken = default);

    // GET
    Task<UserPublic> GetApiUsersPublicUserByName(string userName, RequestOptions requestOptions = null, CancellationToken cancellationToken = default);

    #endregion

    #region UserTenantAccess

    // PUT 
    Task PutApiUserTenantAccesses(UserTenantAccess body, RequestOptions requestOptions = null, CancellationToken cancellationToken = default);

    // PUT 
    Task PutApiUserTenantAccessesUpdate(UserTenantAccess body, RequestOptions requestOptions = null, CancellationToken cancellationToken = default);

    // DELETE 
    Task DeleteApiUserTenantAccesses(Guid? userId, Guid? tenantId, RequestOptions requestOptions = null, CancellationToken cancellationToken = default);

    // GET  
    Task<UserTenantAccess> GetApiUserTenantAccesses(Guid? userId, Guid? tenantId, RequestOptions requestOptions = null, CancellationToken cancellationToken = default);

    // GET  
    Task<UserTenantAccessInfoOrganisationList> GetApiUserTenantInfos(Guid? userId, RequestOptions requestOptions = null, CancellationToken cancellationToken = default);

    #endregion
  }
}
