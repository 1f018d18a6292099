using Welbevan.LauncherService.Client;

namespace Security.Tests;

public class LauncherServiceClientTests
{
    [Fact]
    public async Task GetWelbevanVersionVersions_ReadsTheList()
    {
        var handler = new RecordingHandler("""[{"yearVersionNumber":2024,"releaseVersionNumber":2,"patchVersionNumber":5,"version":"2024.2.5","isPrerelease":false,"availablePackages":["client"]}]""");
        // The expected URLs keep the client's /base path in front of api/, so routes are resolved
        // relative to it.
        var client = new LauncherServiceClient(new TestRestClient(handler));

        var versions = await client.GetWelbevanVersionVersions();

        Assert.Equal("http://service.test/base/api/WelbevanVersion/Versions", handler.LastUrl);
        var version = Assert.Single(versions);
        Assert.Equal(2024, version.YearVersionNumber);
        Assert.Equal("2024.2.5", version.Version);
        Assert.Equal(["client"], version.AvailablePackages!);
    }

    [Fact]
    public async Task GetWelbevanVersionPackageDownloadLink_PutsTheVersionInThePath()
    {
        var handler = new RecordingHandler("""{"clientPackageLink":"http://x/c.zip","fullPackageLink":null}""");
        var link = await new LauncherServiceClient(new TestRestClient(handler)).GetWelbevanVersionPackageDownloadLink("2024.2.5");

        Assert.Equal("http://service.test/base/api/WelbevanVersionPackage/2024.2.5/DownloadLink", handler.LastUrl);
        Assert.Equal("http://x/c.zip", link.ClientPackageLink);
        Assert.Null(link.FullPackageLink);
    }

    [Fact]
    public async Task GetTenantFile_FormatsTheFilterInUtcAndLeavesNullsEmpty()
    {
        var handler = new RecordingHandler("""{"cacheDateTime":"2024-03-05T14:07:00+00:00","files":[{"fileName":"a.txt","relativePath":"sub/a.txt"}]}""");
        var client = new LauncherServiceClient(new TestRestClient(handler));
        var tenant = Guid.NewGuid();

        // 16:07 at +02:00 is 14:07 UTC. The filter escapes the space as %20 and leaves the colons,
        // unlike the identity client's + and %3a.
        var files = await client.GetTenantFile("2024.2.5", tenant, new DateTimeOffset(2024, 3, 5, 16, 7, 0, TimeSpan.FromHours(2)));
        Assert.Equal($"http://service.test/base/api/TenantFile/2024.2.5/{tenant}?editDateTimeFilter=2024-03-05%2014:07:00Z", handler.LastUrl);
        Assert.Equal("sub/a.txt", Assert.Single(files.Files).RelativePath);
        Assert.Equal(new DateTimeOffset(2024, 3, 5, 14, 7, 0, TimeSpan.Zero), files.CacheDateTime);

        // A null tenant leaves an empty path segment, and a null filter leaves the key with no
        // value.
        await client.GetTenantFile("2024.2.5", null, null);
        Assert.Equal("http://service.test/base/api/TenantFile/2024.2.5/?editDateTimeFilter=", handler.LastUrl);
    }
}
