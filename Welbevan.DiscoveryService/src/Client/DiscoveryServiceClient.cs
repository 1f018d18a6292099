/*
 * Fetches a DiscoveryDocument with an HTTP GET to the discovery API, either for one tenant or
 * without a tenant. Each call awaits Client.GetHttpRestClient() again and issues the GET on the
 * returned client, passing request options and the cancellation token straight through.
 */
using Welbevan.DiscoveryService.Client.Interface;
using Welbevan.DiscoveryService.Shared.Api;
using Root.Tools.WebClient;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Welbevan.DiscoveryService.Client
{
    public class DiscoveryServiceClient : IDiscoveryServiceClient
    {
     
        public IDiscoveryServiceHttpRestClient Client { get; private set; }

        public DiscoveryServiceClient( IDiscoveryServiceHttpRestClient client)
        {
            Client = client;
        }

        public async Task<DiscoveryDocument> GetDiscovery(Guid? tenantId, RequestOptions requestOptions = null, CancellationToken cancellationToken=default)
        {
            // A null tenantId interpolates as nothing, so the route ends in a trailing slash
            // rather than matching the tenant-less route below.
            var route = $"/api/Discovery/{tenantId}";
            return await (await Client.GetHttpRestClient())
                .Get<DiscoveryDocument>(route, requestOptions: requestOptions, cancellationToken: cancellationToken);
        }

        public async Task<DiscoveryDocument> GetDiscovery(RequestOptions requestOptions = null, CancellationToken cancellationToken=default)
        {
            var route = $"/api/Discovery";
            return await (await Client.GetHttpRestClient())
                .Get<DiscoveryDocument>(route, requestOptions: requestOptions , cancellationToken: cancellationToken);
        }
    }
}
