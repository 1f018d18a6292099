/*
 * Supplies, asynchronously, the HttpRestClient that DiscoveryServiceClient sends its requests
 * through.
 */
using System.Threading.Tasks;
using Root.Tools.WebClient;

namespace Welbevan.DiscoveryService.Client.Interface
{
    public interface IDiscoveryServiceHttpRestClient
    {
       Task<HttpRestClient> GetHttpRestClient();
    }
}
