/*
 * Implements the launcher service calls. Each method first awaits an HttpRestClient from the
 * injected provider, then sends a GET to a fixed API path and returns the typed result unchanged.
 * The provider is the only state the methods share, and this class keeps no cache of clients or
 * results.
 */
using Welbevan.LauncherService.Client.Dto;
using Root.Tools.WebClient;
using Welbevan.LauncherService.Client.Interface;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;

namespace Welbevan.LauncherService.Client
{
	public class LauncherServiceClient : ILauncherServiceClient
	{
		/// <summary>
		/// The private setter means outside code cannot swap the provider after construction.
		/// </summary>
		public ILauncherServiceHttpRestClient Client { get; private set; }

		public LauncherServiceClient(ILauncherServiceHttpRestClient client)
		{
			Client = client;
		}

		public async Task<List<WelbevanVersion>> GetWelbevanVersionVersions(RequestOptions? requestOptions = null, CancellationToken cancellationToken = default)
		{
			var client = await Client.GetHttpRestClient();
			var result = await client.Get<List<WelbevanVersion>>("/api/WelbevanVersion/Versions", requestOptions, cancellationToken);
			return result;
		}		

		public async Task<VersionLinkDto> GetWelbevanVersionPackageDownloadLink(string version, RequestOptions? requestOptions = null, CancellationToken cancellationToken = default)
		{
			var client = await Client.GetHttpRestClient();
			// version is concatenated into the path as given, so "1.2.3" yields
			// /api/WelbevanVersionPackage/1.2.3/DownloadLink.
			var result = await client.Get<VersionLinkDto>("/api/WelbevanVersionPackage/" + version + "/DownloadLink", requestOptions, cancellationToken);
			return result;
		}

		public async Task<TenantFiles> GetTenantFile(string version, Guid? tenantId, DateTimeOffset? editDateTimeFilter, RequestOptions? requestOptions = null, CancellationToken cancellationToken = default)
		{
			var client = await Client.GetHttpRestClient();
			// The "u" format converts the filter to UTC in invariant culture and ends it with Z.
			// string.Format renders a null tenantId or a null filter as an empty string, so both
			// nulls give /api/TenantFile/1.2.3/?editDateTimeFilter=.
			var result = await client.Get<TenantFiles>(string.Format("/api/TenantFile/{0}/{1}?editDateTimeFilter={2}", version, tenantId, editDateTimeFilter.HasValue ? editDateTimeFilter.Value.ToString("u", CultureInfo.InvariantCulture) : null), requestOptions, cancellationToken);
			return result;
		}
	}
}
