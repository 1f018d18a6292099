/*
 * Holds the identity service base URL that IdentityServiceHttpRestClient passes to its
 * HttpRestClient.
 */
using Welbevan.IdentityService.Client.Interface;

namespace Welbevan.IdentityService.Client
{
  public class IdentityServiceOptions
  {
    public string IdentityServiceUrl { get; set; }
  }
}
