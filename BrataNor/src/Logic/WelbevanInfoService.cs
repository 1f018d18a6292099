/*
 * Answers questions about tenants and versions. It reads a tenant's running version from the
 * /service/info endpoint of its core service, lists versions from the launcher service, and looks
 * up a tenant's color and name in the identity service. Tenant information is fetched once after
 * login, for all tenants the logged-in user can access, and then kept in a dictionary. Color and
 * name fall back to blue and an empty string when there is no login or no entry. It also parses
 * version strings of the form year.release.patch with an optional fourth number.
 */
using System.Net;
using System.Text.RegularExpressions;
using Flurl;
using Welbevan.DiscoveryService.Shared.Api;
using Welbevan.IdentityService.Client;
using Welbevan.IdentityService.Shared.ApiDto;
using Welbevan.IdentityService.Shared.ApiDto.Enum;
using BrataNor.Model;
using Welbevan.LauncherService.Client.Dto;
using Welbevan.LauncherService.Client.Interface;
using System.Net.Http;
using System.Text.Json;
using System.Windows;
using System.Windows.Controls;
using Color = System.Windows.Media.Color;

namespace BrataNor.Logic;

public class WelbevanInfoService
{
    /// <summary>
    /// Returned instead of a version when the discovery document has no core service URL; callers
    /// compare against this value.
    /// </summary>
    public const string ServiceVersionNotFound = "N/A";

    private readonly WelbevanDiscoveryService _discoveryService;
    private readonly LoginManager _loginManager;
    private Dictionary<Guid, UserTenantAccessesInfo>? _tenantInfos;
    private readonly ILauncherServiceClient _launcherServiceClient;

    public WelbevanInfoService(WelbevanDiscoveryService welbevanDiscoveryService, LoginManager loginManager, ILauncherServiceClient launcherServiceClient)
    {
        _loginManager = loginManager;
        _discoveryService = welbevanDiscoveryService;
        _launcherServiceClient = launcherServiceClient;
    }


    public async Task<string> GetVersionFromCoreService(Guid tenantId)
    {
        var discoveryDocument = await _discoveryService.GetDiscoveryDocument(tenantId);
        string? urlDiscovery = discoveryDocument.CoreServiceUrl;

        if (string.IsNullOrEmpty(urlDiscovery))
        {
            return ServiceVersionNotFound;
        }

        // A new HttpClient without authorization is used for each call.
        using var client = new HttpClient();
        // fullyEncode false keeps the slashes of "/service/info" as path separators.
        var serviceInfoUrl = new Url(urlDiscovery).AppendPathSegment("/service/info", fullyEncode:false);

        using var response = await client.GetAsync(serviceInfoUrl);
        // Any status other than 200 throws, and so does a body with no version.
        if (response != null && response.StatusCode == HttpStatusCode.OK)
        {
            var responseContent = await response.Content.ReadAsStringAsync();
            // Case-insensitive matching lets a "version" field in the JSON fill Version.
            var serviceInformation = JsonSerializer.Deserialize<ServiceInformation>(responseContent, new JsonSerializerOptions { PropertyNameCaseInsensitive = true });

            var version = serviceInformation?.Version ?? throw new ArgumentNullException("Version");

            return version;
        }
        else
        {
            throw new InvalidOperationException("No valid response received when requesting the version.");
        }
    }

    public async Task<List<WelbevanVersion>> GetWelbevanVersions()
    {
        var versions = await _launcherServiceClient.GetWelbevanVersionVersions();
        return versions;
    }

    internal async Task<ThemeColor> GetTenantColor(Guid tenantId)
    {
        if(_loginManager.LoginResult is null)
        {
            return ThemeColor.Blue;
        }
        var tenantInfo = await UserTenantAccessesInfo(tenantId);
        return tenantInfo?.Color ?? ThemeColor.Blue;
    }

    internal async Task<string> GetTenantName(Guid tenantId)
    {
        if (_loginManager.LoginResult is null)
        {
            return string.Empty;
        }
        var tenantInfo = await UserTenantAccessesInfo(tenantId);
        return tenantInfo?.Name ?? string.Empty;
    }

    private async Task<UserTenantAccessesInfo?> UserTenantAccessesInfo(Guid tenantId)
    {
        if (_loginManager.LoginResult is null)
        {
            return null;
        }

        // The first lookup fills the dictionary for all of the user's tenants, using the discovery
        // document of the tenant asked for first. The dictionary is never refreshed, so a tenant
        // missing from that fetch stays missing.
        if (_tenantInfos is null)
        {
            var discovery = await _discoveryService.GetDiscoveryDocument(tenantId);
            var identityServiceOptions =new IdentityServiceOptions()
            {
                IdentityServiceUrl = discovery.WelbevanHelloUrl
            };
            var httpRestClient = new IdentityServiceHttpRestClient(identityServiceOptions,
                _loginManager.GetAuthorizedHttpClient());
            // The identity service is queried with the logged-in user's system user id.
            var sysUserId = _loginManager.LoginResult.SystemUserId;
            var identityServiceClient = new IdentityServiceClient(httpRestClient);
            var organisationList = await identityServiceClient.
                GetApiUserTenantInfos(sysUserId);

            // ToDictionary throws if the same tenant id appears more than once across
            // organisations.
            var infos = organisationList.UserTenantAccessInfoOfOrganisations
                .SelectMany(x=> x.UserTenantAccessesInfos)
                .ToDictionary(x=>x.TenantId);

            _tenantInfos = infos;
        }

        if (_tenantInfos.TryGetValue(tenantId, out var info))
        {
            return info;
        }
        return null;
    }

    /// <summary>
    /// Fields the regex does not fill keep their default values, while Version always holds the
    /// input string.
    /// </summary>
    public static WelbevanVersion ParsWelbevanVersion(string version)
    {
        const string VersionRegex = @"(?<yearVersion>[\d]{4})\.(?<releaseVersion>[\d]{1,3})\.(?<patchVersion>[\d]{1,3})(\.(?<addionalPrereleaseVersion>[\d]{1,3}))?";
        // The pattern is not anchored, so the first match inside a longer string is used. Example:
        // "v2024.2.15-rc" gives 2024, 2 and 15.
        var m = Regex.Match(version, VersionRegex);
        var packageVersion = new WelbevanVersion
        {
            Version = version,
        };
        if (m.Success)
        {
            // The required groups capture only digits (four for the year, up to three for the
            // others), so after a match these parses succeed.
            var parsed = int.TryParse(m.Groups["yearVersion"].Value, out var yearVersionNumber);
            if (parsed)
            {
                packageVersion.YearVersionNumber = yearVersionNumber;
            }
            parsed = int.TryParse(m.Groups["releaseVersion"].Value, out var releaseVersionNumber);
            if (parsed)
            {
                packageVersion.ReleaseVersionNumber = releaseVersionNumber;
            }
            parsed = int.TryParse(m.Groups["patchVersion"].Value, out var patchVersionNumber);
            if (parsed)
            {
                packageVersion.PatchVersionNumber = patchVersionNumber;
            }
            // When the optional group is absent its value is empty, the parse fails and the field
            // stays unset. Example: "2024.2.1.7" sets it to 7.
            parsed = int.TryParse(m.Groups["addionalPrereleaseVersion"].Value, out var addionalPrereleaseVersionNumber);
            if (parsed)
            {
                packageVersion.AddionalPrereleaseVersionNumber = addionalPrereleaseVersionNumber;
            }
        }
        return packageVersion;


    }
}
