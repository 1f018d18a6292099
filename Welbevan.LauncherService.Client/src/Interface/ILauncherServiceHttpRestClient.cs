/*
 * Supplies an HttpRestClient asynchronously; LauncherServiceClient awaits it before every request.
 */
using Root.Tools.WebClient;
using System.Threading.Tasks;

namespace Welbevan.LauncherService.Client.Interface
{
	public interface ILauncherServiceHttpRestClient
	{
		Task<HttpRestClient> GetHttpRestClient();
	}
}
