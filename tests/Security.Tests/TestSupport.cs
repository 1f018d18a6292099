using System.Net;
using System.Runtime.CompilerServices;
using System.Text;
using BrataNor.Logic;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.IdentityModel.JsonWebTokens;
using Microsoft.IdentityModel.Tokens;
using Root.Tools.WebClient;
using Welbevan.DiscoveryService.Shared.Api;
using Welbevan.DiscoveryService.Shared.Cache;
using Welbevan.OidcLogin.Wpf.Dto;
using Welbevan.DiscoveryService.Client.Interface;
using Welbevan.LauncherService.Client.Interface;

// The tests share one temporary profile (HOME) and the launcher's static state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Security.Tests;

internal static class TestHome
{
    public static string Path { get; private set; } = "";

    /// <summary>
    /// Points HOME at a temporary profile for the whole test run, so no test writes into the real home.
    /// </summary>
    [ModuleInitializer]
    internal static void Init()
    {
        Path = Directory.CreateTempSubdirectory("security-tests-home").FullName;
        foreach (var dir in new[] { ".local/share", ".config", "Desktop" })
            Directory.CreateDirectory(System.IO.Path.Combine(Path, dir));
        Environment.SetEnvironmentVariable("HOME", Path);
        foreach (var name in new[] { "XDG_DATA_HOME", "XDG_CONFIG_HOME", "XDG_DESKTOP_DIR" })
            Environment.SetEnvironmentVariable(name, null);
    }
}

/// <summary>
/// Records each request and answers it with the given JSON.
/// </summary>
internal class RecordingHandler(string json = "null", HttpStatusCode status = HttpStatusCode.OK) : HttpMessageHandler
{
    public List<(HttpMethod Method, string Url, string? Body)> Requests { get; } = new();

    protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
    {
        var body = request.Content is null ? null : await request.Content.ReadAsStringAsync(cancellationToken);
        Requests.Add((request.Method, request.RequestUri!.AbsoluteUri, body));
        return new HttpResponseMessage(status) { Content = new StringContent(json, Encoding.UTF8, "application/json") };
    }

    public string LastUrl => Requests[^1].Url;
}

/// <summary>
/// The REST client source that callers of the client libraries supply.
/// </summary>
internal class TestRestClient(HttpMessageHandler handler, string baseUrl = "http://service.test/base")
    : ILauncherServiceHttpRestClient, IDiscoveryServiceHttpRestClient
{
    public Task<HttpRestClient> GetHttpRestClient() => Task.FromResult(new HttpRestClient(baseUrl, new HttpClient(handler)));
}

/// <summary>
/// The backend services' stand-in, hosted in-process on 127.0.0.1 with this test data.
/// </summary>
internal static class Backend
{
    public static readonly Guid User = Guid.NewGuid();
    public static readonly Guid North = Guid.NewGuid();
    public static readonly Guid South = Guid.NewGuid();
    private static readonly Lazy<Task<string>> _address = new(StartAsync);

    public static Task<string> Address => _address.Value;

    private static async Task<string> StartAsync()
    {
        var data = Directory.CreateTempSubdirectory("stand-in-data").FullName;
        File.WriteAllText(System.IO.Path.Combine(data, "organisations.json"), $$"""
            { "organisations": [ { "name": "Org", "tenants": [
                { "tenantId": "{{North}}", "name": "North", "color": "TranquilGreen", "version": "2024.3.1", "userIds": [ "{{User}}" ] },
                { "tenantId": "{{South}}", "name": "South", "color": "ValorRed", "version": "2024.2.7", "userIds": [ "{{User}}" ] } ] } ] }
            """);
        Directory.CreateDirectory(System.IO.Path.Combine(data, "versions", "2024.3.1", "client"));
        Directory.CreateDirectory(System.IO.Path.Combine(data, "versions", "2024.4.0.2", "full"));
        Directory.CreateDirectory(System.IO.Path.Combine(data, "tenantfiles", North.ToString()));
        File.WriteAllText(System.IO.Path.Combine(data, "tenantfiles", North.ToString(), "readme.txt"), "north");

        var app = WelbevanServices.Program.Create(["--urls", "http://127.0.0.1:0", "--DataPath", data]);
        await app.StartAsync();
        return app.Urls.First();
    }

    /// <summary>
    /// The launcher's services as its start joins them, for an environment of their own whose
    /// discovery documents are cached on disk and point at the stand-in (the discovery host can't
    /// be reached here).
    /// </summary>
    public static async Task<ServiceProvider> Launcher(bool signedIn = true, string? coreServiceUrl = null)
    {
        var address = await Address;
        var environment = Guid.NewGuid().ToString("N");
        var discoveryUrl = $"https://discovery.{environment}.welbevan.example/";
        var cache = new DiscoveryDocumentLocalDiskCache();
        foreach (var tenant in new[] { Guid.Empty, North, South })
        {
            await cache.WriteDocumentCache(new DiscoveryDocument
            {
                TenantId = tenant,
                LauncherServiceUrl = address,
                WelbevanHelloUrl = address,
                CoreServiceUrl = tenant == Guid.Empty ? null! : coreServiceUrl ?? $"{address}/core/{tenant}",
            }, discoveryUrl, tenant);
        }

        var services = BrataNor.Program.CreateServices().BuildServiceProvider();
        services.GetRequiredService<EnvironmentManager>().Environment = environment;
        if (signedIn)
            services.GetRequiredService<LoginManager>().LoginResult = new RootLoginResult { IsSuccessful = true, SystemUserId = User, AccessToken = Token(), RefreshToken = "refresh-token" };
        return services;
    }

    /// <summary>
    /// An unsigned access token valid for an hour.
    /// </summary>
    public static string Token() => new JsonWebTokenHandler().CreateToken(new SecurityTokenDescriptor { Expires = DateTime.UtcNow.AddHours(1), Claims = new Dictionary<string, object> { ["sub"] = User.ToString() } });
}
