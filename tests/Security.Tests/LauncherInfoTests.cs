using BrataNor.Logic;
using BrataNor.Logic.Comparer;
using Microsoft.Extensions.DependencyInjection;
using System.Configuration;
using Welbevan.IdentityService.Shared.ApiDto.Enum;
using Welbevan.LauncherService.Client.Dto;

namespace Security.Tests;

public class LauncherInfoTests
{
    [Fact]
    public async Task DiscoveryService_ReadsTheCachedDocumentOffline()
    {
        using var services = await Backend.Launcher();
        var discovery = services.GetRequiredService<WelbevanDiscoveryService>();

        Assert.Equal(Backend.North, (await discovery.GetDiscoveryDocument(Backend.North)).TenantId);
        // A tenant without a document of its own gets the Guid.Empty one.
        Assert.Equal(Guid.Empty, (await discovery.GetDiscoveryDocument(Guid.NewGuid())).TenantId);
    }

    [Fact]
    public async Task DiscoveryService_AppSettingsReplaceAddresses()
    {
        using var services = await Backend.Launcher();
        // The key is saved to the test host's config file and the section is refreshed so that
        // ConfigurationManager reads the new value. The finally block removes it again so that
        // other tests see the cached address.
        var config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
        // The surrounding spaces are trimmed off the address the document reports.
        config.AppSettings.Settings.Add("SmsServiceUrl", " http://sms.override/ ");
        config.Save(ConfigurationSaveMode.Modified);
        ConfigurationManager.RefreshSection("appSettings");
        try
        {
            var document = await services.GetRequiredService<WelbevanDiscoveryService>().GetDiscoveryDocument(Backend.North);
            Assert.Equal("http://sms.override/", document.SmsServiceUrl);
            // Only the overridden key changes, and the launcher address stays the backend's.
            Assert.Equal(await Backend.Address, document.LauncherServiceUrl);
        }
        finally
        {
            config.AppSettings.Settings.Remove("SmsServiceUrl");
            config.Save(ConfigurationSaveMode.Modified);
            ConfigurationManager.RefreshSection("appSettings");
        }
    }

    [Fact]
    public async Task DiscoveryService_ThrowsWithoutACachedDocument()
    {
        // A fresh environment name has no cached document, so the lookup throws instead of
        // returning null.
        var environment = new EnvironmentManager { Environment = Guid.NewGuid().ToString("N") };
        await Assert.ThrowsAsync<ArgumentNullException>(() => new WelbevanDiscoveryService(environment).GetDiscoveryDocument(Guid.NewGuid()));
    }

    [Fact]
    public async Task GetVersionFromCoreService_ReadsTheTenantsVersion()
    {
        using var services = await Backend.Launcher();
        var info = services.GetRequiredService<WelbevanInfoService>();

        Assert.Equal("2024.3.1", await info.GetVersionFromCoreService(Backend.North));
        // Without a core address of its own the Guid.Empty document has none.
        Assert.Equal(WelbevanInfoService.ServiceVersionNotFound, await info.GetVersionFromCoreService(Guid.NewGuid()));
    }

    [Fact]
    public async Task GetVersionFromCoreService_ThrowsOnAnAnswerThatIsNotOk()
    {
        // A random path under /core gets an answer that is not OK, which surfaces as
        // InvalidOperationException.
        using var services = await Backend.Launcher(coreServiceUrl: $"{await Backend.Address}/core/{Guid.NewGuid()}");
        await Assert.ThrowsAsync<InvalidOperationException>(() => services.GetRequiredService<WelbevanInfoService>().GetVersionFromCoreService(Backend.North));
    }

    [Fact]
    public async Task GetWelbevanVersions_NeedsASignIn()
    {
        using var services = await Backend.Launcher();
        var versions = await services.GetRequiredService<WelbevanInfoService>().GetWelbevanVersions();
        // The versions are sorted before comparing, so the test does not depend on the order the
        // service returns.
        Assert.Equal(["2024.3.1", "2024.4.0.2"], versions.Select(x => x.Version).Order());
        Assert.True(versions.Single(x => x.Version == "2024.4.0.2").IsPrerelease);

        using var signedOut = await Backend.Launcher(signedIn: false);
        // Signed out, listing versions throws rather than returning an empty list.
        await Assert.ThrowsAsync<ArgumentNullException>(() => signedOut.GetRequiredService<WelbevanInfoService>().GetWelbevanVersions());
    }

    [Fact]
    public async Task TenantColorAndName_FromTheIdentityService_WithFallbacks()
    {
        using var services = await Backend.Launcher();
        var info = services.GetRequiredService<WelbevanInfoService>();
        Assert.Equal(ThemeColor.Green, await info.GetTenantColor(Backend.North));
        Assert.Equal("South", await info.GetTenantName(Backend.South));
        // An unknown tenant falls back to Blue and an empty name. Signed out, the same fallbacks
        // apply instead of an exception.
        Assert.Equal(ThemeColor.Blue, await info.GetTenantColor(Guid.NewGuid()));
        Assert.Equal(string.Empty, await info.GetTenantName(Guid.NewGuid()));

        using var signedOut = await Backend.Launcher(signedIn: false);
        Assert.Equal(ThemeColor.Blue, await signedOut.GetRequiredService<WelbevanInfoService>().GetTenantColor(Backend.South));
        Assert.Equal(string.Empty, await signedOut.GetRequiredService<WelbevanInfoService>().GetTenantName(Backend.South));
    }

    [Fact]
    public void ParsWelbevanVersion_ThreeOrFourPartsOrNone()
    {
        // A three-part version gets 0 for the fourth part, and a fourth part fills
        // AddionalPrereleaseVersionNumber.
        var release = WelbevanInfoService.ParsWelbevanVersion("2024.2.15");
        Assert.Equal((2024, 2, 15, 0), (release.YearVersionNumber, release.ReleaseVersionNumber, release.PatchVersionNumber, release.AddionalPrereleaseVersionNumber));
        Assert.Equal(3, WelbevanInfoService.ParsWelbevanVersion("2024.2.15.3").AddionalPrereleaseVersionNumber);

        // Text that is not a version keeps the string and leaves every number at 0.
        var text = WelbevanInfoService.ParsWelbevanVersion("next");
        Assert.Equal(("next", 0, 0), (text.Version, text.YearVersionNumber, text.PatchVersionNumber));
    }

    [Fact]
    public void VersionComparer_SortsByEveryPart()
    {
        var versions = new[] { "2024.10.0", "2024.3.1.2", "2023.12.5", "2024.3.1", "2024.3.12" }.Select(WelbevanInfoService.ParsWelbevanVersion).ToList();
        // Each part is compared as a number, so 2024.10.0 sorts after 2024.3.12, where a string
        // sort would put it first. A four-part version follows its three-part base.
        versions.Sort(new VersionComparer());
        Assert.Equal(["2023.12.5", "2024.3.1", "2024.3.1.2", "2024.3.12", "2024.10.0"], versions.Select(x => x.Version));
        // A null compares equal to a default version instead of throwing.
        Assert.Equal(0, new VersionComparer().Compare(null, new WelbevanVersion()));
    }
}
