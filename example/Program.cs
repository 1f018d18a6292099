// Example: the libraries' main calls against the services at an address.
// Usage: dotnet run --project example -- <address> <tenantId> <userId> <password> [userName]
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Root.Tools.WebClient;
using Welbevan.DiscoveryService.Client;
using Welbevan.DiscoveryService.Client.Interface;
using Welbevan.DiscoveryService.Shared.Cache;
using Welbevan.IdentityService.Client;
using Welbevan.IdentityService.Shared.Password;
using Welbevan.LauncherService.Client;
using Welbevan.LauncherService.Client.Interface;

var address = args[0];
var tenantId = Guid.Parse(args[1]);
var userId = Guid.Parse(args[2]);
var restClient = new RestClient(address);

// The discovery documents are cached under the address, so the launcher finds them offline.
var discovery = new DiscoveryServiceClient(restClient);
var cache = new DiscoveryDocumentLocalDiskCache();
var document = await discovery.GetDiscovery(tenantId);
await cache.WriteDocumentCache(document, address, tenantId);
await cache.WriteDocumentCache(await discovery.GetDiscovery(), address, Guid.Empty);
Console.WriteLine($"Tenant {tenantId}: launcher {document.LauncherServiceUrl}, identity {document.WelbevanHelloUrl}, core {document.CoreServiceUrl}");

foreach (var version in await new LauncherServiceClient(restClient).GetWelbevanVersionVersions())
    Console.WriteLine($"Version {version.Version}{(version.IsPrerelease ? " (prerelease)" : "")}: {string.Join(", ", version.AvailablePackages ?? new())}");

var identity = new IdentityServiceClient(new IdentityServiceHttpRestClient(new IdentityServiceOptions { IdentityServiceUrl = document.WelbevanHelloUrl }, new HttpClient()));
var tenantInfos = await identity.GetApiUserTenantInfos(userId);
foreach (var organisation in tenantInfos!.UserTenantAccessInfoOfOrganisations)
    foreach (var tenant in organisation.UserTenantAccessesInfos)
        Console.WriteLine($"User's tenant {tenant.TenantId}: {tenant.Name} ({tenant.Color})");

Console.WriteLine($"Password: {new WelbevanPasswordValidator().IsValid(args[3], args.Length > 4 ? args[4] : string.Empty)}");

/// <summary>
/// The REST client source that the discovery and launcher clients take.
/// </summary>
internal class RestClient(string address) : IDiscoveryServiceHttpRestClient, ILauncherServiceHttpRestClient
{
    private readonly HttpRestClient _client = new(address, new HttpClient());

    public Task<HttpRestClient> GetHttpRestClient() => Task.FromResult(_client);
}
