/*
 * Contract for fetching a DiscoveryDocument from the discovery API, either for a given tenant or
 * without one, and for exposing the source of the HTTP client.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Welbevan.DiscoveryService.Shared.Api;
using Root.Tools.WebClient;

namespace Welbevan.DiscoveryService.Client.Interface
{
    public interface IDiscoveryServiceClient
    {
        IDiscoveryServiceHttpRestClient Client { get; }

        Task<DiscoveryDocument> GetDiscovery(Guid? tenantId, RequestOptions requestOptions = null,CancellationToken cancellationToken = default);

        Task<DiscoveryDocument> GetDiscovery(RequestOptions requestOptions = null,CancellationToken cancellationToken = default);
    }
}
