/*
 * Contract for reading version lists, package download links and tenant files from the launcher
 * service. Each call takes optional request options and a cancellation token. Client exposes the
 * provider that supplies the underlying HTTP client for these requests.
 */
using Welbevan.LauncherService.Client.Dto;
using Root.Tools.WebClient;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Welbevan.LauncherService.Client.Interface
{
	public interface ILauncherServiceClient
	{
		ILauncherServiceHttpRestClient Client { get; }

		Task<List<WelbevanVersion>> GetWelbevanVersionVersions(RequestOptions? requestOptions = null, CancellationToken cancellationToken = default);
		Task<VersionLinkDto> GetWelbevanVersionPackageDownloadLink(string version, RequestOptions? requestOptions = null, CancellationToken cancellationToken = default);
		Task<TenantFiles> GetTenantFile(string version, Guid? tenantId, DateTimeOffset? editDateTimeFilter, RequestOptions? requestOptions = null, CancellationToken cancellationToken = default);
	}
}
