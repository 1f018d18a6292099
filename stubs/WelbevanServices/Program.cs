// Stand-in for Welbevan's backend services: serves the routes the launcher and the client libraries call, computed from a data folder.
using System.Globalization;
using System.IO.Compression;
using System.Text.Json;
using System.Text.Json.Serialization;
using Welbevan.DiscoveryService.Shared.Api;
using Welbevan.IdentityService.Shared.ApiDto;
using Welbevan.IdentityService.Shared.ApiDto.Enum;
using Welbevan.LauncherService.Client.Dto;

namespace WelbevanServices;

public static class Program
{
    public static void Main(string[] args) => Create(args).Run();

    /// <summary>
    /// Builds the app; the data folder is the setting "DataPath", by default data/ beside the project.
    /// </summary>
    public static WebApplication Create(string[] args)
    {
        var app = WebApplication.CreateBuilder(args).Build();
        var dataPath = app.Configuration["DataPath"] ?? Path.Combine(app.Environment.ContentRootPath, "data");
        var versionsPath = Path.Combine(dataPath, "versions");
        string BaseUrl(HttpRequest request) => $"{request.Scheme}://{request.Host}";

        app.MapGet("/api/Discovery", (HttpRequest request) => Discovery(BaseUrl(request), Guid.Empty));
        app.MapGet("/api/Discovery/{tenantId:guid}", (HttpRequest request, Guid tenantId) => Discovery(BaseUrl(request), tenantId));

        app.MapGet("/core/{tenantId:guid}/service/info", (Guid tenantId) =>
            FindTenant(dataPath, tenantId) is { } tenant ? Results.Ok(new { version = tenant.Version }) : Results.NotFound());

        app.MapGet("/api/WelbevanVersion/Versions", () => Directory.GetDirectories(versionsPath)
            .Select(x => (Path: x, Parsed: Version.TryParse(Path.GetFileName(x), out var v) ? v : null))
            .Where(x => x.Parsed is not null)
            .Select(x => new WelbevanVersion
            {
                Version = Path.GetFileName(x.Path),
                YearVersionNumber = x.Parsed!.Major,
                ReleaseVersionNumber = x.Parsed.Minor,
                PatchVersionNumber = x.Parsed.Build,
                AddionalPrereleaseVersionNumber = Math.Max(x.Parsed.Revision, 0),
                IsPrerelease = x.Parsed.Revision >= 0,
                AvailablePackages = Directory.GetDirectories(x.Path).Select(Path.GetFileName).ToList()!,
            }).ToList());

        app.MapGet("/api/WelbevanVersionPackage/{version}/DownloadLink", (HttpRequest request, string version) =>
        {
            if (!Version.TryParse(version, out var parsed) || !Directory.Exists(Path.Combine(versionsPath, version)))
                return Results.NotFound();
            string? Link(string package) => Directory.Exists(Path.Combine(versionsPath, version, package))
                ? $"{BaseUrl(request)}/packages/{version}/{package}.zip" : null;
            return Results.Ok(new VersionLinkDto
            {
                Version = new VersionDto { YearVersionNumber = parsed.Major, ReleaseVersionNumber = parsed.Minor, PatchVersionNumber = parsed.Build, AddionalPrereleaseVersionNumber = Math.Max(parsed.Revision, 0) },
                ClientPackageLink = Link("client"),
                FullPackageLink = Link("full"),
            });
        });

        // The zip keeps the files' Unix modes, so the executables stay executable after extraction.
        app.MapGet("/packages/{version}/{package}.zip", (string version, string package) =>
        {
            var folder = Path.Combine(versionsPath, Path.GetFileName(version), Path.GetFileName(package));
            if (!Directory.Exists(folder))
                return Results.NotFound();
            var zip = new MemoryStream();
            ZipFile.CreateFromDirectory(folder, zip);
            zip.Position = 0;
            return Results.File(zip, "application/zip");
        });

        app.MapGet("/api/TenantFile/{version}/{tenantId:guid}", (HttpRequest request, Guid tenantId, string? editDateTimeFilter) =>
        {
            // An empty filter lists every file.
            var since = DateTimeOffset.TryParse(editDateTimeFilter, CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal, out var filter) ? filter : DateTimeOffset.MinValue;
            var folder = Path.Combine(dataPath, "tenantfiles", tenantId.ToString());
            var files = !Directory.Exists(folder) ? [] : Directory.GetFiles(folder, "*", SearchOption.AllDirectories)
                .Where(x => File.GetLastWriteTimeUtc(x) > since.UtcDateTime)
                .Select(x => Path.GetRelativePath(folder, x).Replace(Path.DirectorySeparatorChar, '/'))
                .Select(x => new TenantFile { FileName = Path.GetFileName(x), RelativePath = x, DownloadLink = $"{BaseUrl(request)}/tenantfiles/{tenantId}/{x}" })
                .ToList();
            return new TenantFiles { CacheDateTime = DateTimeOffset.Now, Files = files };
        });

        app.MapGet("/tenantfiles/{tenantId:guid}/{**path}", (Guid tenantId, string path) =>
        {
            var folder = Path.GetFullPath(Path.Combine(dataPath, "tenantfiles", tenantId.ToString())) + Path.DirectorySeparatorChar;
            var file = Path.GetFullPath(Path.Combine(folder, path));
            return file.StartsWith(folder) && File.Exists(file) ? Results.File(file) : Results.NotFound();
        });

        app.MapGet("/api/UserTenantInfos/{userId:guid}", (Guid userId) => new UserTenantAccessInfoOrganisationList
        {
            UserTenantAccessInfoOfOrganisations = LoadOrganisations(dataPath)
                .Select(o => new UserTenantAccessInfoOfOrganisation
                {
                    UserTenantAccessesInfos = o.Tenants.Where(t => t.UserIds.Contains(userId))
                        .Select(t => new UserTenantAccessesInfo { TenantId = t.TenantId, Name = t.Name, Color = t.Color }).ToList()
                })
                .Where(o => o.UserTenantAccessesInfos.Count > 0).ToList()
        });

        return app;
    }

    private static DiscoveryDocument Discovery(string baseUrl, Guid tenantId) => new()
    {
        TenantId = tenantId,
        LauncherServiceUrl = baseUrl,
        WelbevanHelloUrl = baseUrl,
        CoreServiceUrl = tenantId == Guid.Empty ? null! : $"{baseUrl}/core/{tenantId}",
    };

    private static readonly JsonSerializerOptions DataJson = new(JsonSerializerDefaults.Web) { Converters = { new JsonStringEnumConverter() } };

    private static List<OrganisationData> LoadOrganisations(string dataPath)
        => JsonSerializer.Deserialize<ServiceData>(File.ReadAllText(Path.Combine(dataPath, "organisations.json")), DataJson)!.Organisations;

    private static TenantData? FindTenant(string dataPath, Guid tenantId)
        => LoadOrganisations(dataPath).SelectMany(x => x.Tenants).FirstOrDefault(x => x.TenantId == tenantId);

    private record ServiceData(List<OrganisationData> Organisations);

    private record OrganisationData(string Name, List<TenantData> Tenants);

    private record TenantData(Guid TenantId, string Name, ThemeColor Color, string Version, List<Guid> UserIds);
}
