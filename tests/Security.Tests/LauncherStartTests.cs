using System.Net.Http.Headers;
using BrataNor.Helper;
using BrataNor.Logic;
using Microsoft.Extensions.DependencyInjection;
using Welbevan.OidcLogin.Wpf.Dto;

namespace Security.Tests;

public class LauncherStartTests
{
    [Fact]
    public async Task CreateDeskopInternetShortcut_WritesTheLinkAndExtractsTheIcons()
    {
        // A profile where nothing was cached yet.
        var basePath = CacheCopy.GetCacheCopyBasePath();
        // Starting without the cache folder means the icon list asserted below is exactly what
        // this call wrote.
        if (Directory.Exists(basePath))
            Directory.Delete(basePath, true);
        var desktop = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);

        using var signedOut = await Backend.Launcher(signedIn: false);
        // Signed out, the shortcut uses Root.ico. Signed in, the same tenant gets rootRed.ico
        // instead.
        await signedOut.GetRequiredService<ProgramLinkBuilder>().CreateDeskopInternetShortcut("2024.3.1", Backend.South, "test", "South 2024.3.1");

        Assert.Equal($"[InternetShortcut]\nURL=bratanor:test/{Backend.South}?version=2024.3.1\nIconIndex=0\nIconFile={Path.Combine(basePath, "Root.ico")}\n",
            File.ReadAllText(Path.Combine(desktop, "South 2024.3.1.url")).ReplaceLineEndings("\n"));
        // All four icons are extracted, not only the one the link uses. The ordinal sort puts
        // "Root.ico" ahead of the lowercase names.
        Assert.Equal(["Root.ico", "rootGreen.ico", "rootPurple.ico", "rootRed.ico"], Directory.GetFiles(basePath, "*.ico").Select(Path.GetFileName).Order(StringComparer.Ordinal));

        using var signedIn = await Backend.Launcher();
        // With a null version and a null environment, the link is bare bratanor:{tenant}, with no
        // slash and no version query.
        await signedIn.GetRequiredService<ProgramLinkBuilder>().CreateDeskopInternetShortcut(null, Backend.South, null!, "South");
        Assert.Contains($"URL=bratanor:{Backend.South}\n", File.ReadAllText(Path.Combine(desktop, "South.url")).ReplaceLineEndings("\n"));
        Assert.Contains($"IconFile={Path.Combine(basePath, "rootRed.ico")}", File.ReadAllText(Path.Combine(desktop, "South.url")));
    }

    [Fact]
    public void Labels_AreFoundInTheResourcesOfTheirClass()
    {
        // RootResourceManager finds the labels of a generic class under its name without the backtick.
        Assert.Equal(("Warning", "Error"), (ProgressScreenManager<RootLoginResult>.LabelWarning, ProgressScreenManager<RootLoginResult>.LabelError));
        Assert.Equal("Warning", ProgramStarter.LabelWarning);
        Assert.NotEmpty(ProgramStarter.LabelCachedWelbevanNotFound);
    }

    [Fact]
    public void GetAuthorizedHttpClient_SendsTheTokenAsBearer()
    {
        var loginManager = new LoginManager();
        // Without a LoginResult no client is built, and ArgumentNullException is thrown.
        Assert.Throws<ArgumentNullException>(() => loginManager.GetAuthorizedHttpClient());

        loginManager.LoginResult = new RootLoginResult { AccessToken = "token" };
        Assert.Equal(new AuthenticationHeaderValue("Bearer", "token"), loginManager.GetAuthorizedHttpClient().DefaultRequestHeaders.Authorization);

        loginManager.LoginResult = new RootLoginResult { AccessToken = "" };
        // An empty token leaves the Authorization header unset rather than sending a bare Bearer.
        Assert.Null(loginManager.GetAuthorizedHttpClient().DefaultRequestHeaders.Authorization);
    }

    /// <summary>
    /// Reports may arrive from another thread, hence the lock around the list.
    /// </summary>
    private class Recorder : IProgress<float>
    {
        public List<float> Values { get; } = new();
        public void Report(float value) { lock (Values) Values.Add(value); }
    }

    [Fact]
    public async Task DownloadDataAsync_ReportsProgressUpTo100()
    {
        var content = new string('x', 200_000);
        var client = new HttpClient(new RecordingHandler(content));
        var destination = new MemoryStream();
        var recorder = new Recorder();

        await client.DownloadDataAsync("http://download.test/file", destination, recorder);

        Assert.Equal(content.Length, destination.Length);
        // The final report can arrive after the download has returned, so the test waits up to 50
        // × 20 ms = 1 s for 100.
        for (var i = 0; i < 50 && !recorder.Values.Contains(100f); i++)
            await Task.Delay(20);
        Assert.Equal(100f, recorder.Values.Max());
        Assert.All(recorder.Values, x => Assert.InRange(x, 0f, 100f));
    }

    [Fact]
    public void Copy_ChecksItsArguments()
    {
        var readable = new MemoryStream([1]);
        var writable = new MemoryStream();
        // Copy checks its arguments before it returns the task.
#pragma warning disable xUnit2014
        Assert.Throws<ArgumentOutOfRangeException>(() => { readable.Copy(writable, -1); });
        Assert.Throws<ArgumentNullException>(() => { ((Stream)null!).Copy(writable, 1); });
        // A source that cannot be read and a destination that cannot be written throw
        // InvalidOperationException, while null and negative arguments throw argument exceptions.
        Assert.Throws<InvalidOperationException>(() => { new UnreadableStream().Copy(writable, 1); });
        Assert.Throws<ArgumentNullException>(() => { readable.Copy(null!, 1); });
        Assert.Throws<InvalidOperationException>(() => { readable.Copy(new MemoryStream([], writable: false), 1); });
#pragma warning restore xUnit2014
    }

    /// <summary>
    /// Only CanRead is overridden, so Copy has to reject this stream from the flag alone.
    /// </summary>
    private class UnreadableStream : MemoryStream
    {
        public override bool CanRead => false;
    }

    /// <summary>
    /// A leading slash with no environment gives a null environment, and a link without a tenant
    /// gives null rather than Guid.Empty.
    /// </summary>
    [Theory]
    [InlineData("bratanor:test/6f9619ff-8b86-d011-b42d-00cf4fc964ff?version=2024.3.1", "test", "6f9619ff-8b86-d011-b42d-00cf4fc964ff", "2024.3.1")]
    [InlineData("bratanor:6f9619ff-8b86-d011-b42d-00cf4fc964ff", null, "6f9619ff-8b86-d011-b42d-00cf4fc964ff", null)]
    [InlineData("bratanor:/6f9619ff-8b86-d011-b42d-00cf4fc964ff?version=2024.4.0.2", null, "6f9619ff-8b86-d011-b42d-00cf4fc964ff", "2024.4.0.2")]
    [InlineData("bratanor:test/", "test", null, null)]
    public void ParseBratanorLink_ReadsTheFormTheLinkBuilderWrites(string link, string? environment, string? tenantId, string? version)
    {
        Assert.Equal((environment, tenantId is null ? null : Guid.Parse(tenantId), version), BrataNor.Program.ParseBratanorLink(link));
    }

    [Fact]
    public void ParseWelbevanLink_TenantByIdOrByFolderName()
    {
        // Arg keeps the whole link unchanged, and a host that parses as a Guid becomes the tenant
        // id.
        var byId = BrataNor.Program.ParseWelbevanLink("welbevan://6f9619ff-8b86-d011-b42d-00cf4fc964ff/patient/42");
        Assert.Equal((Guid.Parse("6f9619ff-8b86-d011-b42d-00cf4fc964ff"), null, "welbevan://6f9619ff-8b86-d011-b42d-00cf4fc964ff/patient/42"), (byId.TenantId, byId.TenantFolderName, byId.Arg));

        // Text after the scheme that is not a Guid becomes the folder name, without the query.
        var byFolder = BrataNor.Program.ParseWelbevanLink("welbevan:Nord?open=1");
        Assert.Equal(((Guid?)null, "Nord", "welbevan:Nord?open=1"), (byFolder.TenantId, byFolder.TenantFolderName, byFolder.Arg));
    }
}
