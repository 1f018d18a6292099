/*
 * Builds a new rest client for the launcher service on each request. It takes the launcher URL
 * from the tenant-less discovery document and pairs it with an HttpClient authorized by the
 * current login, so a login result must already be stored.
 */
using Microsoft.Extensions.Caching.Memory;
using Welbevan.LauncherService.Client.Interface;
using Root.Tools.WebClient;

namespace BrataNor.Logic;

public class LauncherServiceHttpRestClient : ILauncherServiceHttpRestClient
{
    private readonly WelbevanDiscoveryService _welbevanDiscoveryService;
    private readonly LoginManager _loginManager;

    public LauncherServiceHttpRestClient (LoginManager loginManager, WelbevanDiscoveryService welbevanDiscoveryService)
    {
        _loginManager = loginManager;
        _welbevanDiscoveryService = welbevanDiscoveryService;
    }

    public async Task<HttpRestClient> GetHttpRestClient()
    {
        // The tenant-less document is kept in memory by the discovery service after its first
        // successful fetch.
        var discoveryDocument = await _welbevanDiscoveryService.GetDiscoveryDocument();
        var httpClient = _loginManager.GetAuthorizedHttpClient();
        return new(discoveryDocument.LauncherServiceUrl!, httpClient);
    }
}
