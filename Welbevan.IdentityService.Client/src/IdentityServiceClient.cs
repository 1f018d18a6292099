/*
 * Wraps an identity service REST API in one typed async method per endpoint. Each method builds a
 * relative path, adding route values or a query string where needed. It then awaits
 * Client.GetHttpRestClient() to get the underlying REST client and passes it the path, an optional
 * body, the RequestOptions and the CancellationToken through Get, Post, Put or Delete. The only
 * shared state is the injected Client, set once in the constructor, so calls do not depend on each
 * other or on their order. No method catches exceptions, so a failure in getting the client or in
 * the request reaches the caller.
 */
using Welbevan.IdentityService.Client.Interface;
using Welbevan.IdentityService.Shared.ApiDto;
using Welbevan.Authorization.Shared.ApiDto;
using System;
using System.Collections.Generic;
using Welbevan.IdentityService.Shared.ApiDto.Enum;
using System.Web;
using System.Text;
using Root.Tools.WebClient;
using System.Threading;
using System.Threading.Tasks;
using System.Globalization;

namespace Welbevan.IdentityService.Client
{
	/// <summary>
	/// Every public method follows the same shape: build the path, resolve the REST client, then
	/// issue exactly one request.
	/// </summary>
	public class IdentityServiceClient : IIdentityServiceClient
	{
		/// <summary>
		/// The private setter means only the constructor assigns this, so the same wrapper serves
		/// every call for the life of the instance.
		/// </summary>
		public IIdentityServiceHttpRestClient Client { get; private set; }

		/// <summary>
		/// The argument is stored as given; if it is null, the failure appears only when a method
		/// first calls Client.GetHttpRestClient().
		/// </summary>
		public IdentityServiceClient(IIdentityServiceHttpRestClient client)
		{
			this.Client = client;
		}
		public async Task<List<HistoryLog>?> GetApiClientHistory(Guid? clientId, RequestOptions? requestOptions = null, CancellationToken cancellationToken = default)
		{
			// A Guid? renders in "D" form, for example 8-4-4-4-12 hex digits. A null clientId
			// renders as an empty string, giving "/api/ClientHistory/".
			string __path = $"/api/ClientHistory/{clientId}";
			// The inner await resolves the REST client again on every call instead of keeping it
			// here. The outer await yields the deserialized body, whose declared type is nullable.
			return await (await this.Client.GetHttpRestClient()).Get<List<HistoryLog>>(__path, requestOptions, cancellationToken);
		}


		/// <summary>
		/// This shares the route "/api/Clients/{clientId}" with DeleteApiClients below; only the
		/// HTTP verb decides whether the client is read or removed.
		/// </summary>
		public async Task<Welbevan.IdentityService.Shared.ApiDto.Client?> GetApiClients(Guid? clientId, RequestOptions? requestOptions = null, CancellationToken cancellationToken = default)
		{
			string __path = $"/api/Clients/{clientId}";
			return await (await this.Client.GetHttpRestClient()).Get<Welbevan.IdentityService.Shared.ApiDto.Client>(__path, requestOptions, cancellationToken);
		}

		public async Task DeleteApiClients(Guid? clientId, RequestOptions? requestOptions = null, CancellationToken cancellationToken = default)
		{
			string __path = $"/api/Clients/{clientId}";
			// Delete returns no payload, so the task only completes or throws.
			await (await this.Client.GetHttpRestClient()).Delete(__path, requestOptions, cancellationToken);
		}


		public async Task<List<Welbevan.IdentityService.Shared.ApiDto.Client>?> GetApiClientsByTenantId(Guid? tenantId, RequestOptions? requestOptions = null, CancellationToken cancellationToken = default)
		{
			string __path = $"/api/Clients";
			// Starts from an empty collection; UTF-8 is the encoding used for the values when the
			// collection is turned into a string.
			var __query = HttpUtility.ParseQueryString(string.Empty, Encoding.UTF8);
			// NameValueCollection.Add registers the key even when the value is null. So after this
			// call Count is at least 1, and the query part is appended below.
			__query.Add("tenantId", tenantId?.ToString());
			if (__query.Count > 0)
			{
				// The collection's ToString joins the pairs as key=value with '&' and URL-encodes
				// the values, for example "/api/Clients?tenantId=" followed by the Guid.
				__path += $"?{__query}";
			}
			return await (await this.Client.GetHttpRestClient()).Get<List<Welbevan.IdentityService.Shared.ApiDto.Client>>(__path, requestOptions, cancellationToken);
		}


		/// <summary>
		/// POST and the PUT below target the same "/api/Clients" route with the same body type; the
		/// REST client serializes the body.
		/// </summary>
		public async Task PostApiClients(Welbevan.IdentityService.Shared.ApiDto.Client body, RequestOptions? requestOptions = null, CancellationToken cancellationToken = default)
		{
			string __path = $"/api/Clients";
			await (await this.Client.GetHttpRestClient()).Post(__path, body, requestOptions, cancellationToken);
		}


		public async Task PutApiClients(Welbevan.IdentityService.Shared.ApiDto.Client body, RequestOptions? requestOptions = null, CancellationToken cancellationToken = default)
		{
			string __path = $"/api/Clients";
			await (await this.Client.GetHttpRestClient()).Put(__path, body, requestOptions, cancellationToken);
		}


		/// <summary>
		/// A fixed segment under "/api/Clients"; it takes no parameters, unlike
		/// GetApiClients(clientId), which puts a Guid in the same position.
		/// </summary>
		public async Task<ClientEditorData?> GetApiClientsClientEditorData(RequestOptions? requestOptions = null, CancellationToken cancellationToken = default)
		{
			string __path = $"/api/Clients/ClientEditorData";
			return await (await this.Client.GetHttpRestClient()).Get<ClientEditorData>(__path, requestOptions, cancellationToken);
		}


		/// <summary>
		/// Same query-building steps as GetApiClientsByTenantId, aimed at the "/api/ClientsSmall"
		/// route.
		/// </summary>
		public async Task<List<ClientSmall>?> GetApiClientsSmall(Guid? tenantId, RequestOptions? requestOptions = null, CancellationToken cancellationToken = default)
		{
			string __path = $"/api/ClientsSmall";
			var __query = HttpUtility.ParseQueryString(string.Empty, Encoding.UTF8);
			__query.Add("tenantId", tenantId?.ToString());
			if (__query.Count > 0)
			{
				__path += $"?{__query}";
			}
			return await (await this.Client.GetHttpRestClient()).Get<List<ClientSmall>>(__path, requestOptions, cancellationToken);
		}


		/// <summary>
		/// Takes no parameters, so the path is constant.
		/// </summary>
		public async Task<List<GuidIntKeyValuePair>?> GetApiCustomerPortalInvoiceTotalUsers(RequestOptions? requestOptions = null, CancellationToken cancellationToken = default)
		{
			string __path = $"/api/CustomerPortalInvoice/TotalUsers";
			return await (await this.Client.GetHttpRestClient()).Get<List<GuidIntKeyValuePair>>(__path, requestOptions, cancellationToken);
		}


		public async Task<List<GuidIntKeyValuePair>?> GetApiCustomerPortalInvoiceUsersWithActivity(DateTimeOffset? startInclusive, DateTimeOffset? endExclusive, RequestOptions? requestOptions = null, CancellationToken cancellationToken = default)
		{
			string __path = $"/api/CustomerPortalInvoice/UsersWithActivity";
			var __query = HttpUtility.ParseQueryString(string.Empty, Encoding.UTF8);
			// The "u" format converts the DateTimeOffset to UTC and writes yyyy-MM-dd HH:mm:ssZ
			// without fractions. For example, 10:15 local time at offset +02:00 becomes 08:15:00Z.
			// InvariantCulture keeps the digits and separators independent of the thread culture.
			__query.Add("startInclusive", startInclusive?.ToString("u", CultureInfo.InvariantCulture));
			// Formatted the same way as startInclusive; the space and colons in the "u" form are
			// URL-encoded when the query is written out.
			__query.Add("endExclusive", endExclusive?.ToString("u", CultureInfo.InvariantCulture));
			if (__query.Count > 0)
			{
				__path += $"?{__query}";
			}
			return await (await this.Client.GetHttpRestClient()).Get<List<GuidIntKeyValuePair>>(__path, requestOptions, cancellationToken);
		}


		/// <summary>
		/// userId becomes the last path segment; a null value leaves the route ending in a slash.
		/// </summary>
		public async Task<List<ExternalProviderSelectionItem>?> GetApiExternalProvider(Guid? userId, RequestOptions? requestOptions = null, CancellationToken cancellationToken = default)
		{
			string __path = $"/api/ExternalProvider/{userId}";
			return await (await this.Client.GetHttpRestClient()).Get<List<ExternalProviderSelectionItem>>(__path, requestOptions, cancellationToken);
		}


		public async Task<List<ExternalProviderSelectionItem>?> GetApiExternalProviderLookupByOrganisation(Guid? organisationId, RequestOptions? requestOptions = null, CancellationToken cancellationToken = default)
		{
			string __path = $"/api/ExternalProvider/LookupByOrganisation/{organisationId}";
			return await (await this.Client.GetHttpRestClient()).Get<List<ExternalProviderSelectionItem>>(__path, requestOptions, cancellationToken);
		}


		public async Task<List<LoginLog>?> GetApiLoginLog(Guid? userId, int? limit, RequestOptions? requestOptions = null, CancellationToken cancellationToken = default)
		{
			// Two route segments. A null limit gives "/api/LoginLog/{userId}/", and a null userId
			// gives "/api/LoginLog//{limit}".
			string __path = $"/api/LoginLog/{userId}/{limit}";
			return await (await this.Client.GetHttpRestClient()).Get<List<LoginLog>>(__path, requestOptions, cancellationToken);
		}


		public async Task<List<GuidIntKeyValuePair>?> GetApiMfaInvoice(DateTimeOffset? startInclusive, DateTimeOffset? endExclusive, UserCategory? userCategory, RequestOptions? requestOptions = null, CancellationToken cancellationToken = default)
		{
			string __path = $"/api/MfaInvoice";
			var __query = HttpUtility.ParseQueryString(string.Empty, Encoding.UTF8);
			__query.Add("startInclusive", startInclusive?.ToString("u", CultureInfo.InvariantCulture));
			__query.Add("endExclusive", endExclusive?.ToString("u", CultureInfo.InvariantCulture));
			// Enum ToString writes the member name, or the number when the value matches no named
			// member. The key here is "userCategory", whereas GetApiUserActivity sends the same
			// enum under "category".
			__query.Add("userCategory", userCategory?.ToString());
			if (__query.Count > 0)
			{
				__path += $"?{__query}";
			}
			return await (await this.Client.GetHttpRestClient()).Get<List<GuidIntKeyValuePair>>(__path, requestOptions, cancellationToken);
		}


		public async Task<UserMigrationResult?> PostApiMigrationTenant(UserMigrationRequest body, RequestOptions? requestOptions = null, CancellationToken cancellationToken = default)
		{
			string __path = $"/api/Migration/Tenant";
			// The two-type-argument Post sends UserMigrationRequest and returns the response
			// deserialized as UserMigrationResult. The single-type Post used elsewhere returns
			// nothing.
			return await (await this.Client.GetHttpRestClient()).Post<UserMigrationRequest, UserMigrationResult>(__path, body, requestOptions, cancellationToken);
		}


		/// <summary>
		/// Overloaded with GetApiOrganisation(Guid?): this form lists organisations, and the other
		/// fetches one by id.
		/// </summary>
		public async Task<List<Organisation>?> GetApiOrganisation(RequestOptions? requestOptions = null, CancellationToken cancellationToken = default)
		{
			string __path = $"/api/Organisation";
			return await (await this.Client.GetHttpRestClient()).Get<List<Organisation>>(__path, requestOptions, cancellationToken);
		}


		/// <summary>
		/// "AddressMapping" is a fixed segment under "/api/Organisation", so it takes no route
		/// value.
		/// </summary>
		public async Task<List<OrganisationAddressMapping>?> GetApiOrganisationAddressMapping(RequestOptions? requestOptions = null, CancellationToken cancellationToken = default)
		{
			string __path = $"/api/Organisation/AddressMapping";
			return await (await this.Client.GetHttpRestClient()).Get<List<OrganisationAddressMapping>>(__path, requestOptions, cancellationToken);
		}


		/// <summary>
		/// A null organisationId renders as an empty string and yields "/api/Organisation/", which
		/// differs from the parameterless overload's path only by the trailing slash.
		/// </summary>
		public async Task<Organisation?> GetApiOrganisation(Guid? organisationId, RequestOptions? requestOptions = null, CancellationToken cancellationToken = default)
		{
			string __path = $"/api/Organisation/{organisationId}";
			return await (await this.Client.GetHttpRestClient()).Get<Organisation>(__path, requestOptions, cancellationToken);
		}


		/// <summary>
		/// Returns the same Organisation list type as GetApiOrganisation() but from a separate
		/// route.
		/// </summary>
		public async Task<List<Organisation>?> GetApiOrganisationAdministrationInfo(RequestOptions? requestOptions = null, CancellationToken cancellationToken = default)
		{
			string __path = $"/api/OrganisationAdministrationInfo";
			return await (await this.Client.GetHttpRestClient()).Get<List<Organisation>>(__path, requestOptions, cancellationToken);
		}


		/// <summary>
		/// Returns the OrganisationPublic shape instead of Organisation for the same kind of id.
		/// </summary>
		public async Task<OrganisationPublic?> GetApiOrganisationPublic(Guid? organisationId, RequestOptions? requestOptions = null, CancellationToken cancellationToken = default)
		{
			string __path = $"/api/OrganisationPublic/{organisationId}";
			return await (await this.Client.GetHttpRestClient()).Get<OrganisationPublic>(__path, requestOptions, cancellationToken);
		}


		/// <summary>
		/// Looks up an organisation by a user id rather than an organisation id, under the fixed
		/// "OwnerOrganisation" segment.
		/// </summary>
		public async Task<OrganisationPublic?> GetApiOrganisationPublicOwnerOrganisation(Guid? userId, RequestOptions? requestOptions = null, CancellationToken cancellationToken = default)
		{
			string __path = $"/api/OrganisationPublic/OwnerOrganisation/{userId}";
			return await (await this.Client.GetHttpRestClient()).Get<OrganisationPublic>(__path, requestOptions, cancellationToken);
		}


		public async Task<List<User>?> GetApiOrganisationsUsers(Guid? organisationId, RequestOptions? requestOptions = null, CancellationToken cancellationToken = default)
		{
			// The id sits in the middle of the route; a null value gives
			// "/api/Organisations//Users".
			string __path = $"/api/Organisations/{organisationId}/Users";
			return await (await this.Client.GetHttpRestClient()).Get<List<User>>(__path, requestOptions, cancellationToken);
		}


		public async Task<Welbevan.Authorization.Shared.ApiDto.Permission?> GetPermissions(Guid? userId, Guid? tenantId, Guid? organisationId, RequestOptions? requestOptions = null, CancellationToken cancellationToken = default)
		{
			// Unlike most routes here, the permission endpoints have no "/api" prefix.
			string __path = $"/Permissions";
			var __query = HttpUtility.ParseQueryString(string.Empty, Encoding.UTF8);
			// All three keys are added whatever their values, so the path always ends in a query
			// carrying userId, tenantId and organisationId in that order.
			__query.Add("userId", userId?.ToString());
			__query.Add("tenantId", tenantId?.ToString());
			__query.Add("organisationId", organisationId?.ToString());
			if (__query.Count > 0)
			{
				__path += $"?{__query}";
			}
			// The return type comes from the Authorization DTO namespace; the fully qualified name
			// keeps it apart from any Permission type in the other imported namespaces.
			return await (await this.Client.GetHttpRestClient()).Get<Welbevan.Authorization.Shared.ApiDto.Permission>(__path, requestOptions, cancellationToken);
		}


		public async Task<PermissionListResponse?> PostPermissionsList(PermissionListRequest body, RequestOptions? requestOptions = null, CancellationToken cancellationToken = default)
		{
			string __path = $"/Permissions/List";
			// Like PostApiMigrationTenant, this uses the Post overload that returns a deserialized
			// response.
			return await (await this.Client.GetHttpRestClient()).Post<PermissionListRequest, PermissionListResponse>(__path, body, requestOptions, cancellationToken);
		}


		public async Task PutPermissionsUserRoles(UserRoleUpdate body, RequestOptions? requestOptions = null, CancellationToken cancellationToken = default)
		{
			string __path = $"/Permissions/UserRoles";
			// This method and the next two PUT different body types to sibling routes under
			// "/Permissions", one each for user, organisation and tenant roles.
			await (await this.Client.GetHttpRestClient()).Put(__path, body, requestOptions, cancellationToken);
		}


		public async Task PutPermissionsOrganisationRoles(OrganisationRoleUpdate body, RequestOptions? requestOptions = null, CancellationToken cancellationToken = default)
		{
			string __path = $"/Permissions/OrganisationRoles";
			await (await this.Client.GetHttpRestClient()).Put(__path, body, requestOptions, cancellationToken);
		}


		public async Task PutPermissionsTenantRoles(TenantRoleUpdate body, RequestOptions? requestOptions = null, CancellationToken cancellationToken = default)
		{
			string __path = $"/Permissions/TenantRoles";
			await (await this.Client.GetHttpRestClient()).Put(__path, body, requestOptions, cancellationToken);
		}


		/// <summary>
		/// Tenant is written fully qualified, as Client is above.
		/// </summary>
		public async Task<Welbevan.IdentityService.Shared.ApiDto.Tenant?> GetApiTenant(Guid? tenantId, RequestOptions? requestOptions = null, CancellationToken cancellationToken = default)
		{
			string __path = $"/api/Tenant/{tenantId}";
			return await (await this.Client.GetHttpRestClient()).Get<Welbevan.IdentityService.Shared.ApiDto.Tenant>(__path, requestOptions, cancellationToken);
		}


		public async Task PostApiTenant(Welbevan.IdentityService.Shared.ApiDto.Tenant body, RequestOptions? requestOptions = null, CancellationToken cancellationToken = default)
		{
			string __path = $"/api/Tenant";
			// Posts the tenant body to the collection route; the id, if any, travels inside the
			// body, not in the path.
			await (await this.Client.GetHttpRestClient()).Post(__path, body, requestOptions, cancellationToken);
		}


		public async Task<Organisation?> GetApiTenantOrganisation(Guid? tenantId, RequestOptions? requestOptions = null, CancellationToken cancellationToken = default)
		{
			string __path = $"/api/Tenant/{tenantId}/Organisation";
			// Returns a single Organisation for the tenant, where
			// GetApiTenantTenantsOfOrganisation goes the other way and returns tenants for an
			// organisation.
			return await (await this.Client.GetHttpRestClient()).Get<Organisation>(__path, requestOptions, cancellationToken);
		}


		public async Task<List<TenantUserInformation>?> GetApiTenantUser(Guid? tenantId, RequestOptions? requestOptions = null, CancellationToken cancellationToken = default)
		{
			string __path = $"/api/Tenant/{tenantId}/User";
			return await (await this.Client.GetHttpRestClient()).Get<List<TenantUserInformation>>(__path, requestOptions, cancellationToken);
		}


		public async Task<List<UserLogin>?> GetApiTenantUserLogin(Guid? tenantId, RequestOptions? requestOptions = null, CancellationToken cancellationToken = default)
		{
			string __path = $"/api/Tenant/{tenantId}/UserLogin";
			return await (await this.Client.GetHttpRestClient()).Get<List<UserLogin>>(__path, requestOptions, cancellationToken);
		}


		/// <summary>
		/// Both GET and POST use "/api/Tenant/{tenantId}/UserLogin". The POST sends the whole list
		/// as the body and returns nothing.
		/// </summary>
		public async Task PostApiTenantUserLogin(Guid? tenantId, List<UserLogin> body, RequestOptions? requestOptions = null, CancellationToken cancellationToken = default)
		{
			string __path = $"/api/Tenant/{tenantId}/UserLogin";
			await (await this.Client.GetHttpRestClient()).Post(__path, body, requestOptions, cancellationToken);
		}


		public async Task<List<Welbevan.IdentityService.Shared.ApiDto.Tenant>?> GetApiTenantTenantsOfOrganisation(Guid? organisationId, RequestOptions? requestOptions = null, CancellationToken cancellationToken = default)
		{
			string __path = $"/api/Tenant/TenantsOfOrganisation/{organisationId}";
			return await (await this.Client.GetHttpRestClient()).Get<List<Welbevan.IdentityService.Shared.ApiDto.Tenant>>(__path, requestOptions, cancellationToken);
		}


		/// <summary>
		/// Gets a value indicating whether an organisation has at least one productive tenant
		/// </summary>
		/// <param name="organisationId"></param>
		public async Task<bool?> GetApiTenantHasAnyProductiveTenant(Guid? organisationId, RequestOptions? requestOptions = null, CancellationToken cancellationToken = default)
		{
			string __path = $"/api/Tenant/HasAnyProductiveTenant/{organisationId}";
			// Get is called with bool? itself, so the result can be true, false or null.
			return await (await this.Client.GetHttpRestClient()).Get<bool?>(__path, requestOptions, cancellationToken);
		}


		public async Task<List<ExternalProvider>?> GetApiTenantExternalProvider(Guid? tenantId, RequestOptions? requestOptions = null, CancellationToken cancellationToken = default)
		{
			string __path = $"/api/Tenant/{tenantId}/ExternalProvider";
			// The tenant id sits in the middle of the route, before the "ExternalProvider"
			// segment.
			return await (await this.Client.GetHttpRestClient()).Get<List<ExternalProvider>>(__path, requestOptions, cancellationToken);
		}


		public async Task<List<UserPublic>?> GetApiTenantInvitedExternalUsers(Guid? tenantId, RequestOptions? requestOptions = null, CancellationToken cancellationToken = default)
		{
			string __path = $"/api/Tenant/{tenantId}/InvitedExternalUsers";
			// Returns UserPublic entries, the same shape that GetApiUsersPublicRootSupporters
			// uses.
			return await (await this.Client.GetHttpRestClient()).Get<List<UserPublic>>(__path, requestOptions, cancellationToken);
		}


		public async Task<List<GuidIntKeyValuePair>?> GetApiUserActivity(DateTimeOffset? startInclusive, DateTimeOffset? endExclusive, UserCategory? category, RequestOptions? requestOptions = null, CancellationToken cancellationToken = default)
		{
			string __path = $"/api/UserActivity";
			var __query = HttpUtility.ParseQueryString(string.Empty, Encoding.UTF8);
			__query.Add("startInclusive", startInclusive?.ToString("u", CultureInfo.InvariantCulture));
			__query.Add("endExclusive", endExclusive?.ToString("u", CultureInfo.InvariantCulture));
			// The query key here is "category", not "userCategory" as in GetApiMfaInvoice. Callers
			// cannot switch between the two endpoints without the key changing.
			__query.Add("category", category?.ToString());
			if (__query.Count > 0)
			{
				__path += $"?{__query}";
			}
			return await (await this.Client.GetHttpRestClient()).Get<List<GuidIntKeyValuePair>>(__path, requestOptions, cancellationToken);
		}


		public async Task<List<HistoryLog>?> GetApiUserHistory(Guid? userId, RequestOptions? requestOptions = null, CancellationToken cancellationToken = default)
		{
			string __path = $"/api/UserHistory/{userId}";
			// The path follows the same pattern as GetApiClientHistory, with a user id in place of
			// a client id.
			return await (await this.Client.GetHttpRestClient()).Get<List<HistoryLog>>(__path, requestOptions, cancellationToken);
		}


		public async Task<List<UserLogin>?> GetApiUserLogin(Guid? userId, RequestOptions? requestOptions = null, CancellationToken cancellationToken = default)
		{
			string __path = $"/api/UserLogin/{userId}";
			return await (await this.Client.GetHttpRestClient()).Get<List<UserLogin>>(__path, requestOptions, cancellationToken);
		}


		/// <summary>
		/// Overloaded with GetApiUsers(string) on the same route template. A call with a literal
		/// null matches both Guid? and string, so it does not compile without a cast.
		/// </summary>
		public async Task<User?> GetApiUsers(Guid? userId, RequestOptions? requestOptions = null, CancellationToken cancellationToken = default)
		{
			string __path = $"/api/Users/{userId}";
			return await (await this.Client.GetHttpRestClient()).Get<User>(__path, requestOptions, cancellationToken);
		}


		public async Task<User?> GetApiUsers(string userName, RequestOptions? requestOptions = null, CancellationToken cancellationToken = default)
		{
			string __path = $"/api/Users/{userName}";
			// userName is inserted without escaping, so it must already be valid as a single path
			// segment; a '/' or '?' in it changes the path.
			return await (await this.Client.GetHttpRestClient()).Get<User>(__path, requestOptions, cancellationToken);
		}


		public async Task PostApiUsers(CreateUser body, RequestOptions? requestOptions = null, CancellationToken cancellationToken = default)
		{
			string __path = $"/api/Users";
			// Creation and the update below share "/api/Users"; the verb and the body type
			// (CreateUser or UpdateUser) tell them apart.
			await (await this.Client.GetHttpRestClient()).Post(__path, body, requestOptions, cancellationToken);
		}


		public async Task PutApiUsers(UpdateUser body, RequestOptions? requestOptions = null, CancellationToken cancellationToken = default)
		{
			string __path = $"/api/Users";
			await (await this.Client.GetHttpRestClient()).Put(__path, body, requestOptions, cancellationToken);
		}


		public async Task DeleteApiUsers(Guid? id, RequestOptions? requestOptions = null, CancellationToken cancellationToken = default)
		{
			string __path = $"/api/Users/{id}";
			// Here the parameter is named id, not userId, but the route uses it in the same way as
			// the other user routes.
			await (await this.Client.GetHttpRestClient()).Delete(__path, requestOptions, cancellationToken);
		}


		public async Task<List<UserPublic>?> GetApiUsersPublicRootSupporters(RequestOptions? requestOptions = null, CancellationToken cancellationToken = default)
		{
			string __path = $"/api/UsersPublic/RootSupporters";
			// "RootSupporters" is a fixed segment under "/api/UsersPublic", so it is a separate
			// route from the lookup by user id below.
			return await (await this.Client.GetHttpRestClient()).Get<List<UserPublic>>(__path, requestOptions, cancellationToken);
		}


		public async Task<UserPublic?> GetApiUsersPublic(Guid? userId, RequestOptions? requestOptions = null, CancellationToken cancellationToken = default)
		{
			string __path = $"/api/UsersPublic/{userId}";
			// Returns the public shape for a user id, where GetApiUsers returns the full User.
			return await (await this.Client.GetHttpRestClient()).Get<UserPublic>(__path, requestOptions, cancellationToken);
		}


		public async Task<UserPublic?> GetApiUsersPublicUserByName(string userName, RequestOptions? requestOptions = null, CancellationToken cancellationToken = default)
		{
			string __path = $"/api/UsersPublic/UserByName/{userName}";
			// As in GetApiUsers(string), the name goes into the path without escaping.
			return await (await this.Client.GetHttpRestClient()).Get<UserPublic>(__path, requestOptions, cancellationToken);
		}


		public async Task PutApiUserTenantAccesses(UserTenantAccess body, RequestOptions? requestOptions = null, CancellationToken cancellationToken = default)
		{
			string __path = $"/api/UserTenantAccesses";
			// This PUT and the next send the same UserTenantAccess body, and only the route
			// differs ("/api/UserTenantAccesses" versus ".../Update").
			await (await this.Client.GetHttpRestClient()).Put(__path, body, requestOptions, cancellationToken);
		}


		public async Task PutApiUserTenantAccessesUpdate(UserTenantAccess body, RequestOptions? requestOptions = null, CancellationToken cancellationToken = default)
		{
			string __path = $"/api/UserTenantAccesses/Update";
			await (await this.Client.GetHttpRestClient()).Put(__path, body, requestOptions, cancellationToken);
		}


		public async Task DeleteApiUserTenantAccesses(Guid? userId, Guid? tenantId, RequestOptions? requestOptions = null, CancellationToken cancellationToken = default)
		{
			string __path = $"/api/UserTenantAccesses/{userId}/{tenantId}";
			// This route is identical to the one GetApiUserTenantAccesses uses, so only the verb
			// distinguishes delete from read. The order of the two ids in the path is user, then
			// tenant.
			await (await this.Client.GetHttpRestClient()).Delete(__path, requestOptions, cancellationToken);
		}


		public async Task<UserTenantAccess?> GetApiUserTenantAccesses(Guid? userId, Guid? tenantId, RequestOptions? requestOptions = null, CancellationToken cancellationToken = default)
		{
			string __path = $"/api/UserTenantAccesses/{userId}/{tenantId}";
			// If either id is null, its segment is empty, for example
			// "/api/UserTenantAccesses/{userId}/".
			return await (await this.Client.GetHttpRestClient()).Get<UserTenantAccess>(__path, requestOptions, cancellationToken);
		}


		public async Task<UserTenantAccessInfoOrganisationList?> GetApiUserTenantInfos(Guid? userId, RequestOptions? requestOptions = null, CancellationToken cancellationToken = default)
		{
			string __path = $"/api/UserTenantInfos/{userId}";
			// Returns the information as one UserTenantAccessInfoOrganisationList object, not a
			// List, so callers get a single object back, typed nullable.
			return await (await this.Client.GetHttpRestClient()).Get<UserTenantAccessInfoOrganisationList>(__path, requestOptions, cancellationToken);
		}
	}
}
