/*
 * Declares the async accessor through which callers obtain an HttpRestClient for the identity
 * service.
 */
using System.Threading.Tasks;
using Root.Tools.WebClient;

namespace Welbevan.IdentityService.Client.Interface
{
  public interface IIdentityServiceHttpRestClient
  {
    Task<HttpRestClient> GetHttpRestClient();
  }
}
