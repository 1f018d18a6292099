using BrataNor.Helper;
using BrataNor.Logic;
using Microsoft.Extensions.DependencyInjection;
using Welbevan.LauncherService.Client;

namespace Security.Tests;

public class CacheCopyTests
{
    [Fact]
    public async Task DownloadTenantFiles_WritesUnderTheTenantFolderAndKeepsTheTimestamp()
    {
        using var services = await Backend.Launcher();
        var link = $"{await Backend.Address}/tenantfiles/{Backend.North}/readme.txt";
        var handler = new RecordingHandler($$"""{"cacheDateTime":"2024-03-05T14:07:00+00:00","files":[{"relativePath":"readme.txt","downloadLink":"{{link}}"},{"relativePath":"..","downloadLink":"{{link}}"}]}""");
        var cacheCopy = new CacheCopy(services.GetRequiredService<LoginManager>(), new LauncherServiceClient(new TestRestClient(handler)),
            services.GetRequiredService<WelbevanDiscoveryService>(), new Microsoft.Extensions.Internal.SystemClock(), services.GetRequiredService<EnvironmentManager>(),
            Microsoft.Extensions.Logging.Abstractions.NullLogger<WelbevanDiscoveryService>.Instance);

        await cacheCopy.DownloadTenantFiles(Backend.North, "2024.3.1");
        var tenantFolder = Path.Combine(cacheCopy.GetCacheCopyPath(Backend.North, "2024.3.1"), "M00");
        Assert.Equal("north", File.ReadAllText(Path.Combine(tenantFolder, "readme.txt")));
        // The ".." entry points at the version folder above the tenant folder and is skipped.
        Assert.Equal(["M00"], Directory.GetFileSystemEntries(cacheCopy.GetCacheCopyPath(Backend.North, "2024.3.1")).Select(Path.GetFileName));

        await cacheCopy.DownloadTenantFiles(Backend.North, "2024.3.1");
        Assert.EndsWith("?editDateTimeFilter=2024-03-05%2014:07:00Z", handler.LastUrl);
    }

    [Fact]
    public async Task DownloadTenantFiles_FromTheLauncherService()
    {
        using var services = await Backend.Launcher();
        var cacheCopy = services.GetRequiredService<CacheCopy>();
        await cacheCopy.DownloadTenantFiles(Backend.North, "2024.3.1");
        Assert.True(File.Exists(Path.Combine(cacheCopy.GetCacheCopyPath(Backend.North, "2024.3.1"), "M00", "readme.txt")));
    }

    [Fact]
    public async Task DownloadData_ErrorStatus_ThrowsAndWritesNothing()
    {
        using var destination = new MemoryStream();
        await Assert.ThrowsAsync<HttpRequestException>(() =>
            new HttpClient(new RecordingHandler("not found", System.Net.HttpStatusCode.NotFound)).DownloadDataAsync("http://service.test/Welbevan.zip", destination));
        Assert.Equal(0, destination.Length);
    }

    [Fact]
    public async Task GetCacheCopyPath_WithAndWithoutEnvironment()
    {
        using var services = await Backend.Launcher();
        var environment = services.GetRequiredService<EnvironmentManager>();
        var cacheCopy = services.GetRequiredService<CacheCopy>();
        var basePath = CacheCopy.GetCacheCopyBasePath();

        Assert.Equal(Path.Combine(basePath, environment.Environment!, Backend.North.ToString(), "2024.3.1.0"), cacheCopy.GetCacheCopyPath(Backend.North, "2024.3.1"));
        environment.Environment = null;
        Assert.Equal(Path.Combine(basePath, Backend.North.ToString(), "2024.4.0.2"), cacheCopy.GetCacheCopyPath(Backend.North, "2024.4.0.2"));
    }

    [Fact]
    public async Task CleanCache_RemovesOnlyVersionsUnusedPastTheThreshold()
    {
        using var services = await Backend.Launcher();
        var cacheCopy = services.GetRequiredService<CacheCopy>();
        var old = cacheCopy.GetCacheCopyPath(Backend.North, "2024.1.0");
        var recent = cacheCopy.GetCacheCopyPath(Backend.North, "2024.2.0");
        var unknown = cacheCopy.GetCacheCopyPath(Backend.North, "2024.3.0");
        foreach (var (path, days) in new[] { (old, 11), (recent, 9), (unknown, 0) })
        {
            Directory.CreateDirectory(Path.Combine(path, "Welbevan"));
            File.WriteAllText(Path.Combine(path, "Welbevan", "Welbevan.exe"), "");
            if (days > 0)
                File.WriteAllText(Path.Combine(path, ".lastRunTimestamp"), DateTimeOffset.UtcNow.AddDays(-days).ToString());
        }

        cacheCopy.CleanCache();

        Assert.False(Directory.Exists(old));
        Assert.True(cacheCopy.CheckIsWelbevanCached(Backend.North, "2024.2.0"));
        Assert.True(cacheCopy.CheckIsWelbevanCached(Backend.North, "2024.3.0"));
        Assert.False(cacheCopy.CheckIsWelbevanCached(Backend.North, "2024.1.0"));
    }

    [Theory]
    [InlineData("2024.3.1", true, "LauncherToken")]
    [InlineData("2024.2.7", false, "RefreshToken")]
    public async Task RunWelbevanOffline_StartsTheCachedProgramWithTheLoginsToken(string version, bool emergency, string tokenVariable)
    {
        using var services = await Backend.Launcher();
        var cacheCopy = services.GetRequiredService<CacheCopy>();
        var login = services.GetRequiredService<LoginManager>().LoginResult!;
        var versionFolder = cacheCopy.GetCacheCopyPath(Backend.North, version);
        var executable = Path.Combine(versionFolder, "Welbevan", "Welbevan.exe");
        Directory.CreateDirectory(Path.Combine(versionFolder, "Welbevan"));
        Directory.CreateDirectory(Path.Combine(versionFolder, "M00"));
        File.WriteAllText(executable, "#!/bin/sh\necho \"$*|$LauncherToken|$RefreshToken\" > started.tmp && mv started.tmp started.txt\n");
        File.SetUnixFileMode(executable, UnixFileMode.UserRead | UnixFileMode.UserWrite | UnixFileMode.UserExecute);
        Assert.True(cacheCopy.CheckIsWelbevanCached(Backend.North, version));

        cacheCopy.RunWelbevanOffline(Backend.North, version, emergency);

        var started = Path.Combine(versionFolder, "M00", "started.txt");
        for (var i = 0; i < 100 && !File.Exists(started); i++)
            await Task.Delay(100);
        var token = tokenVariable == "LauncherToken" ? login.AccessToken : login.RefreshToken;
        Assert.Equal($"{(emergency ? "-Emergency" : "")}|{(tokenVariable == "LauncherToken" ? token : "")}|{(tokenVariable == "RefreshToken" ? token : "")}", File.ReadAllText(started).TrimEnd());
        Assert.True(File.Exists(Path.Combine(versionFolder, ".lastRunTimestamp")));
    }
}
