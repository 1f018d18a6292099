using Welbevan.DiscoveryService.Client;
using Welbevan.DiscoveryService.Shared.Api;
using Welbevan.DiscoveryService.Shared.Cache;

namespace Security.Tests;

public class DiscoveryServiceTests
{
    [Fact]
    public async Task GetDiscovery_RoutesWithAndWithoutTenant()
    {
        var handler = new RecordingHandler("""{"tenantId":"00000000-0000-0000-0000-000000000001","launcherServiceUrl":"http://launcher"}""");
        var client = new DiscoveryServiceClient(new TestRestClient(handler));
        var tenant = Guid.NewGuid();

        var document = await client.GetDiscovery(tenant);
        Assert.Equal($"http://service.test/base/api/Discovery/{tenant}", handler.LastUrl);
        Assert.Equal("http://launcher", document.LauncherServiceUrl);

        await client.GetDiscovery();
        Assert.Equal("http://service.test/base/api/Discovery", handler.LastUrl);
    }

    [Fact]
    public async Task LocalDiskCache_WritesReadsAndFallsBackToTheEmptyTenant()
    {
        var cache = new DiscoveryDocumentLocalDiskCache();
        var url = $"https://discovery.{Guid.NewGuid():N}.welbevan.example/";
        var tenant = Guid.NewGuid();

        Assert.Null(await cache.GetCachedDocument(url, tenant));

        await cache.WriteDocumentCache(new DiscoveryDocument { TenantId = Guid.Empty, CoreServiceUrl = "http://default-core" }, url, Guid.Empty);
        Assert.Equal("http://default-core", (await cache.GetCachedDocument(url, tenant))!.CoreServiceUrl);

        await cache.WriteDocumentCache(new DiscoveryDocument { TenantId = tenant, CoreServiceUrl = "http://tenant-core-with-a-longer-address" }, url, tenant);
        await cache.WriteDocumentCache(new DiscoveryDocument { TenantId = tenant, CoreServiceUrl = "http://tenant-core" }, url, tenant);
        var document = await cache.GetCachedDocument(url, tenant);
        Assert.Equal(tenant, document!.TenantId);
        Assert.Equal("http://tenant-core", document.CoreServiceUrl);
    }

    [Fact]
    public async Task LocalDiskCache_ReturnsNullForAnUnreadableFile()
    {
        var environment = Guid.NewGuid().ToString("N");
        var tenant = Guid.NewGuid();
        var folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "vendor-data", environment, tenant.ToString());
        Directory.CreateDirectory(folder);
        File.WriteAllText(Path.Combine(folder, "discoveryDocument.json"), "{ not json");

        Assert.Null(await new DiscoveryDocumentLocalDiskCache().GetCachedDocument($"https://discovery.{environment}.welbevan.example/", tenant));
    }

    [Fact]
    public void GetEnvironment_ReadsTheSubDomainOnTheWelbevanDomain()
    {
        Assert.Equal("test", DiscoveryDocumentLocalDiskCache.GetEnvironment("https://discovery.test.welbevan.example/"));
        Assert.Equal(string.Empty, DiscoveryDocumentLocalDiskCache.GetEnvironment("https://discovery.welbevan.example/"));
    }
}
