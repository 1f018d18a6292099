/*
 * Supplies a rest client for one fixed URL; the client and its HttpClient are built on the first
 * request, and later requests get the same instance.
 */
using Welbevan.DiscoveryService.Client.Interface;
using Root.Tools.WebClient;
using System.Net.Http;

namespace BrataNor.Logic;

public class DiscoveryServiceHttpRestClient : IDiscoveryServiceHttpRestClient
{
    private readonly Lazy<HttpRestClient> _client;

    public DiscoveryServiceHttpRestClient(string url)
    {
        _client = new Lazy<HttpRestClient>(() => new (url, new HttpClient()));
    }
    
    public Task<HttpRestClient> GetHttpRestClient() => Task.FromResult(_client.Value);

}
