using Welbevan.Authorization.Shared.ApiDto;
using Welbevan.IdentityService.Client;
using Welbevan.IdentityService.Shared.ApiDto;
using Welbevan.IdentityService.Shared.ApiDto.Enum;

namespace Security.Tests;

public class IdentityServiceClientTests
{
    /// <summary>
    /// Each call builds a new client over the given handler, so requests from several clients land
    /// in the same recording.
    /// </summary>
    private static IdentityServiceClient Client(RecordingHandler handler)
        => new(new IdentityServiceHttpRestClient(new IdentityServiceOptions { IdentityServiceUrl = "http://identity.test/" }, new HttpClient(handler)));

    [Fact]
    public async Task IdInPath_AndNullIdLeavesTheSegmentEmpty()
    {
        var handler = new RecordingHandler("""{"tenantId":"6f9619ff-8b86-d011-b42d-00cf4fc964ff","name":"North"}""");
        var id = Guid.Parse("6f9619ff-8b86-d011-b42d-00cf4fc964ff");

        var tenant = await Client(handler).GetApiTenant(id);
        Assert.Equal($"http://identity.test/api/Tenant/{id}", handler.LastUrl);
        Assert.Equal("North", tenant!.Name);

        // A null id keeps the trailing slash: the path segment is left empty rather than dropped.
        await Client(handler).GetApiTenant(null);
        Assert.Equal("http://identity.test/api/Tenant/", handler.LastUrl);

        Assert.NotNull(await Client(handler).GetApiOrganisationPublicOwnerOrganisation(id));
        Assert.Equal($"http://identity.test/api/OrganisationPublic/OwnerOrganisation/{id}", handler.LastUrl);
    }

    [Fact]
    public async Task QueryWithNullValue_LeavesThatKeyOut()
    {
        var handler = new RecordingHandler("{}");
        // Only userId appears, because query values that are null are omitted along with their
        // keys.
        await Client(handler).GetPermissions(Guid.Empty, null, null);
        Assert.Equal($"http://identity.test/Permissions?userId={Guid.Empty}", handler.LastUrl);
    }

    [Fact]
    public async Task Dates_InUForm_AndCategoryByName()
    {
        var handler = new RecordingHandler("""[{"key":"6f9619ff-8b86-d011-b42d-00cf4fc964ff","value":3}]""");
        // The start is 01:00 at +01:00, which is midnight UTC, so the URL carries 2024-01-01
        // 00:00:00Z.
        var result = await Client(handler).GetApiMfaInvoice(new DateTimeOffset(2024, 1, 1, 1, 0, 0, TimeSpan.FromHours(1)), new DateTimeOffset(2024, 2, 1, 0, 0, 0, TimeSpan.Zero), UserCategory.None);

        // Dates go out in the "u" form, with the space as + and colons as %3a, and the enum goes
        // out by name.
        Assert.Equal("http://identity.test/api/MfaInvoice?startInclusive=2024-01-01+00%3a00%3a00Z&endExclusive=2024-02-01+00%3a00%3a00Z&userCategory=None", handler.LastUrl);
        Assert.Equal(3, Assert.Single(result!).Value);
    }

    [Fact]
    public async Task PostWithTypedResult_PutWithBody_AndDelete()
    {
        var handler = new RecordingHandler("""{"permissions":[{"userId":"6f9619ff-8b86-d011-b42d-00cf4fc964ff","userRoles":["Users.Manage"]}]}""");
        var client = Client(handler);

        var list = await client.PostPermissionsList(new PermissionListRequest { UserIds = [Guid.Empty] });
        // Requests[^1] is the request the handler recorded most recently.
        Assert.Equal((HttpMethod.Post, "http://identity.test/Permissions/List"), (handler.Requests[^1].Method, handler.LastUrl));
        Assert.Contains(Guid.Empty.ToString(), handler.Requests[^1].Body);
        Assert.Equal(["Users.Manage"], Assert.Single(list!.Permissions).UserRoles);

        await client.PutPermissionsUserRoles(new UserRoleUpdate { Modifications = [new PermissionModification { RolesAssigned = ["Migrate"] }] });
        Assert.Equal(HttpMethod.Put, handler.Requests[^1].Method);
        Assert.Equal("http://identity.test/Permissions/UserRoles", handler.LastUrl);
        Assert.Contains("\"rolesAssigned\":[\"Migrate\"]", handler.Requests[^1].Body);

        var user = Guid.NewGuid();
        var tenant = Guid.NewGuid();
        await client.DeleteApiUserTenantAccesses(user, tenant);
        Assert.Equal((HttpMethod.Delete, $"http://identity.test/api/UserTenantAccesses/{user}/{tenant}"), (handler.Requests[^1].Method, handler.LastUrl));
    }

    [Fact]
    public async Task GetApiUserTenantInfos_ReadsTheNestedLists()
    {
        var handler = new RecordingHandler("""{"userTenantAccessInfoOfOrganisations":[{"userTenantAccessesInfos":[{"tenantId":"6f9619ff-8b86-d011-b42d-00cf4fc964ff","name":"North","color":2}]}]}""");
        var user = Guid.NewGuid();

        var infos = await Client(handler).GetApiUserTenantInfos(user);

        Assert.Equal($"http://identity.test/api/UserTenantInfos/{user}", handler.LastUrl);
        var info = Assert.Single(Assert.Single(infos!.UserTenantAccessInfoOfOrganisations).UserTenantAccessesInfos);
        // Color 2 in the JSON reads back as ThemeColor.Purple, so the enum is read from its
        // number.
        Assert.Equal(("North", ThemeColor.Purple), (info.Name, info.Color));
    }

    [Fact]
    public async Task ErrorStatus_Throws()
    {
        var handler = new RecordingHandler("{}", System.Net.HttpStatusCode.NotFound);
        // A 404 status raises HttpRequestException instead of producing a null result.
        await Assert.ThrowsAsync<HttpRequestException>(() => Client(handler).GetApiUsers(Guid.Empty));
    }
}
