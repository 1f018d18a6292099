/*
 * Wraps one HttpRestClient, built from the configured identity service URL and the given
 * HttpClient, and returns that same instance as an already completed task on every call.
 */
using System.Net.Http;
using Welbevan.IdentityService.Client.Interface;
using System.Threading.Tasks;
using Root.Tools.WebClient;

namespace Welbevan.IdentityService.Client
{
  public class IdentityServiceHttpRestClient : IIdentityServiceHttpRestClient
  {
    private readonly HttpRestClient _httpRestClient;

    public IdentityServiceHttpRestClient(IdentityServiceOptions identityServiceOptions, HttpClient httpClient)
    {
      // A null options object gives a null URL here instead of throwing a NullReferenceException
      // in this constructor.
      _httpRestClient = new HttpRestClient(identityServiceOptions?.IdentityServiceUrl, httpClient);
    }

    public Task<HttpRestClient> GetHttpRestClient()
    {
      return Task.FromResult(_httpRestClient);
    }
  }
}
