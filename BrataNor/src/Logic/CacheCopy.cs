/*
 * Keeps a local copy of the Welbevan package for each environment, tenant and version under the
 * local application data folder, and starts executables from that copy. The public entry points
 * build an ExecutionData listing candidate executable paths and hand it to DownloadAndRun.
 * DownloadAndRun prunes stale versions, takes a named system-wide semaphore keyed by version and
 * tenant, and then either reuses a copy that has a completion marker file or downloads, extracts
 * and marks a new one. On both paths, tenant files are refreshed incrementally from the launcher
 * service using a saved timestamp file, and the executable is started with login tokens in
 * environment variables. A last-run timestamp written at each launch is what CleanCache later uses
 * to delete versions that have not been run within a number of days.
 */
using IdentityModel.OidcClient;
using IdentityModel.OidcClient.Results;
using BrataNor.Helper;
using BrataNor.Logic.Dto;
using BrataNor.Model;
using System.Diagnostics;
using System.IO.Compression;
using System.Resources;
using Microsoft.Extensions.Internal;
using Microsoft.Extensions.Logging;
using Azure.Storage.Files.Shares;
using Azure.Storage.Files.Shares.Models;
using Microsoft.IdentityModel.JsonWebTokens;
using Welbevan.LauncherService.Client.Dto;
using Welbevan.LauncherService.Client.Interface;
using Root.Tools.Standard;
using Root.Tools.WebClient;
using CultureInfo = System.Globalization.CultureInfo;

namespace BrataNor.Logic
{
    /// <summary>
    /// Holds no cache state in memory beyond the injected services; all cache state lives on disk
    /// in marker and timestamp files inside each version folder, so separate instances and
    /// processes see the same cache.
    /// </summary>
    public class CacheCopy
    {
        private readonly ILauncherServiceClient _launcherServiceClient;
        private readonly WelbevanDiscoveryService _welbevanDiscoveryService;
        private readonly ISystemClock _systemClock;
        private readonly LoginManager _loginManager;
        private readonly EnvironmentManager _environmentManager;
        private readonly ILogger<WelbevanDiscoveryService> _logger;

        /// <summary>
        /// The package is saved under this name inside the version folder, extracted next to itself
        /// and then deleted.
        /// </summary>
        private static string DownloadFileName = "Welbevan.zip";
        /// <summary>
        /// Marker files written by MarkAsComplete after extraction: ".client" records a
        /// client-package install and ".full" records a full-package install.
        /// </summary>
        private static string FileNameComplete = ".client";
        private static string FileNameCompleteFull = ".full";
        /// <summary>
        /// Lives in the tenant folder and holds the server's CacheDateTime from the last
        /// tenant-file download that returned at least one file.
        /// </summary>
        private static string FilenameCacheTimestamp = ".cacheTimestamp";
        /// <summary>
        /// Written in the version folder at each launch; CleanCache reads it to find stale
        /// versions.
        /// </summary>
        private static string FilenameLastRunTimestamp = ".lastRunTimestamp";
        private static string CacheCopyFolderName = "WelbevanCacheCopy";
        /// <summary>
        /// Number of days since the last run after which CleanCache removes a version folder when
        /// no threshold is passed.
        /// </summary>
        private static int DefaultWelbevanCacheDaysThreshold = 10;

        /// <summary>
        /// Looks up localized labels by name; each label property below falls back to an empty
        /// string when the resource is missing.
        /// </summary>
        private static readonly ResourceManager _rm = new ResourceManager(typeof(CacheCopy));

        public CacheCopy(LoginManager loginManager, ILauncherServiceClient launcherServiceClient,
            WelbevanDiscoveryService welbevanDiscoveryService, ISystemClock systemClock, EnvironmentManager environmentManager,
            ILogger<WelbevanDiscoveryService> logger)
        {
            _loginManager = loginManager;
            _launcherServiceClient = launcherServiceClient;
            _welbevanDiscoveryService = welbevanDiscoveryService;
            _systemClock = systemClock;
            _logger = logger;
            _environmentManager = environmentManager;
        }

        /// <summary>
        /// Starts Welbevan.exe for the tenant and version. A client-package download happens first
        /// unless a client or full marker already exists. The protocol argument and the culture are
        /// passed on the command line.
        /// </summary>
        public async Task<CacheCopyResult> RunWelbevan(Guid tenant, string version, CultureInfo culture, string arg, IProgress<ProgressStatus>? progress = null)
        {
            _logger.LogDebug("RunWelbevan");

            ExecutionData executionData = new ExecutionData
            {
                Tenant = tenant,
                Version = version,
                RelRunPaths = new List<string> { GetWelbevanRelativePath() },
                Culture = culture,
                WelbevanProtocolArg = arg
            };

            return await DownloadAndRun(executionData, false, progress);
        }

        /// <summary>
        /// Requests the full package, so a version cached only as a client install causes a
        /// download. RunWelbevan checks both candidate paths in order and starts every one that
        /// exists.
        /// </summary>
        public async Task<CacheCopyResult> RunSupportTool(Guid tenant, string version, IProgress<ProgressStatus>? progress = null)
        {
            _logger.LogDebug("RunSupportTool");

            ExecutionData executionData = new ExecutionData
            {
                Tenant = tenant,
                Version = version,
                RelRunPaths = new List<string> { Path.Combine("Welbevan", "WelbevanSupport.exe"),
                                                 Path.Combine("Welbevan", "WelbevanSupportTool", "WelbevanSupport.exe") }
            };

            return await DownloadAndRun(executionData, true, progress);
        }

        /// <summary>
        /// Starts an already cached copy with no marker check, download or tenant-file refresh,
        /// running the private launch through TaskExtension.RunTaskSynchronously. Only the
        /// emergency flag is added; no culture or protocol argument is set.
        /// </summary>
        public void RunWelbevanOffline(Guid tenant, string version, bool isRequestingEmergencyMode)
        {
            _logger.LogDebug("RunWelbevanOffline");

            ExecutionData executionData = new ExecutionData
            {
                Tenant = tenant,
                Version = version,
                RelRunPaths = new List<string> { GetWelbevanRelativePath() },
            };

            TaskExtension.RunTaskSynchronously(() => RunWelbevan(executionData, isRequestingEmergencyMode));
        }

        /// <summary>
        /// The path is relative to the version folder returned by GetCacheCopyPath.
        /// </summary>
        private string GetWelbevanRelativePath()
            => Path.Combine("Welbevan", "Welbevan.exe");

        /// <summary>
        /// downloadFullPackage selects both the package link and the marker file used. The result's
        /// Warning is set only when the tenant-file download failed; failures in the package
        /// download, extraction or launch propagate as exceptions after the semaphore is released.
        /// </summary>
        private async Task<CacheCopyResult> DownloadAndRun(ExecutionData executionData, bool downloadFullPackage, IProgress<ProgressStatus>? progress = null)
        {
            var result = new CacheCopyResult();

            ProgressStatus progressStatus = new ProgressStatus
            {
                Status = "",
                IsProgressIndeterminate = true
            };

            // The first report shows an indeterminate state with empty status text, before any
            // label is set.
            progress?.Report(progressStatus);

            // Progress<float> raises ProgressChanged on the synchronization context captured when
            // it is constructed, if one exists. Each download fraction is rewrapped as a
            // determinate ProgressStatus.
            Progress<float> progressDownload = new Progress<float>();

            if (progress != null)
            {
                progressDownload.ProgressChanged += (sender, e) =>
                {
                    Progress_ProgressChanged(e, progress);
                };
            }

            // A named semaphore with a count of one is visible system-wide, so only one thread or
            // process at a time gets past WaitOne for the same version and tenant. For example,
            // version "5.2" and tenant G give the name "5.2-G".
            string semaphoreName = $"{executionData.Version}-{executionData.Tenant}";
            using Semaphore semaphore = new Semaphore(1, 1, semaphoreName);

            // Cleanup runs before the lock is taken, and any failure is logged and ignored so the
            // launch continues. On first use the base folder does not exist yet, so
            // Directory.GetFiles in CleanCache throws and ends up here.
            try
            {
                CleanCache();
            }
            catch
            {
                _logger.LogWarning("Error when erasing unused Welbevan versions.");
            }

            progressStatus.IsProgressIndeterminate = true;
            SetProgressStatus(progressStatus, progress, LabelWaitInfoRequestLock);
            // Waits with no timeout; the try/finally below releases the lock on every exit.
            semaphore.WaitOne();

            try
            {
                // Cache hit: the package download is skipped, but tenant files are still refreshed
                // incrementally before launch.
                if (IsWelbevanCached(executionData.Tenant, executionData.Version, downloadFullPackage))
                {
                    SetProgressStatus(progressStatus, progress, LabelWaitInfoCacheCopyTentantFiles);

                    // A tenant-file failure is downgraded to a warning so the cached program still
                    // starts.
                    try
                    {
                        await DownloadTenantFiles(executionData.Tenant, executionData.Version);
                    }
                    catch (Exception e)
                    {
                        _logger.LogWarning(e, WarningTenantFilesCouldNotBeDownloaded);
                        result.Warning = WarningTenantFilesCouldNotBeDownloaded;
                    }

                    SetProgressStatus(progressStatus, progress, LabelWaitInfoStarting);
                    await RunWelbevan(executionData, false);

                    ProgramLinkBuilder.ExtractEmbeddedIconsToCopyBasePath();

                    return result;
                }

                SetProgressStatus(progressStatus, progress, LabelWaitInfoCacheCopy);
                // Overwrites any earlier Welbevan.zip in the version folder and returns its full
                // path.
                string filePath = await DownloadWelbevanPackage(executionData.Tenant, executionData.Version, downloadFullPackage, progressDownload);

                SetProgressStatus(progressStatus, progress, LabelWaitInfoUnpack);
                // Extraction overwrites existing files, so files from an earlier attempt that left
                // no marker are replaced.
                ExtractWelbevan(filePath);
                DeletePackage(filePath);

                SetProgressStatus(progressStatus, progress, LabelWaitInfoCacheCopyTentantFiles);
                // The marker is written only after extraction and package deletion succeed. An
                // exception in any earlier step leaves no marker, and the next call downloads
                // again.
                MarkAsComplete(executionData.Tenant, executionData.Version, downloadFullPackage);

                try
                {
                    await DownloadTenantFiles(executionData.Tenant, executionData.Version);
                }
                catch (Exception e)
                {
                    _logger.LogWarning(e, WarningTenantFilesCouldNotBeDownloaded);
                    result.Warning = WarningTenantFilesCouldNotBeDownloaded;
                }

                SetProgressStatus(progressStatus, progress, LabelWaitInfoStarting);
                await RunWelbevan(executionData, false);

                ProgramLinkBuilder.ExtractEmbeddedIconsToCopyBasePath();

                return result;
            }
            finally
            {
                // Runs on both return paths and on exceptions, after which the using declaration
                // disposes the handle.
                semaphore.Release();
            }
        }

        /// <summary>
        /// Reuses one mutable ProgressStatus instance, so a consumer that keeps the reported object
        /// sees later changes to it.
        /// </summary>
        private static void SetProgressStatus(ProgressStatus progressStatus, IProgress<ProgressStatus>? progress, string text)
        {
            progressStatus.Status = text;
#pragma warning disable CS8602 // Dereference of a possibly null reference.
            progress?.Report(progressStatus);
#pragma warning restore CS8602 // Dereference of a possibly null reference.
        }

        /// <summary>
        /// Called for each download progress value. Unlike SetProgressStatus, it creates a fresh
        /// status object for every report and always uses the cache-copy label.
        /// </summary>
        private static void Progress_ProgressChanged(float e, IProgress<ProgressStatus>? progress)
        {
            ProgressStatus progressStatus = new ProgressStatus()
            {
                Status = LabelWaitInfoCacheCopy,
                IsProgressIndeterminate = false,
                Progress = e
            };

#pragma warning disable CS8602 // Dereference of a possibly null reference.
            progress?.Report(progressStatus);
#pragma warning restore CS8602 // Dereference of a possibly null reference.
        }

        /// <summary>
        /// Fetches the package link from the launcher service, creates the version folder if it is
        /// missing, and streams the download into Welbevan.zip, returning that file's path.
        /// </summary>
        private async Task<string> DownloadWelbevanPackage(Guid tenant, string version, bool downloadFullPackage = false,
            IProgress<float>? progress = null, CancellationToken cancellationToken = default)
        {
            // A new HttpClient is created for each call and disposed when the method returns.
            using var client = new HttpClient();

            string url = await GetDownloadUrlWelbevanZip(version, downloadFullPackage);

            string welbevanCacheCopyDirectory = GetCacheCopyPath(tenant, version);
            CreateDirectoryIfMissing(welbevanCacheCopyDirectory);

            string downloadFilePath = Path.Combine(welbevanCacheCopyDirectory, DownloadFileName);
            FileInfo downloadFile = new FileInfo(downloadFilePath);

            Thread.Sleep(500); // Wait a little to ensure that the old file on disk was actually deleted by the system
                               // otherwise the following call to File.Open might raise an exception
            using (FileStream file = downloadFile.Open(FileMode.Create, FileAccess.Write, FileShare.None))
            {
                // FileMode.Create truncates an existing file. FileShare.None makes other opens
                // fail while the download writes. The float progress passed here feeds
                // Progress_ProgressChanged.
                await client.DownloadDataAsync(url, file, progress, cancellationToken);
            }
            return downloadFilePath;
        }

        /// <summary>
        /// Unlike IsWelbevanCached, this looks for the executable itself rather than a completion
        /// marker.
        /// </summary>
        public bool CheckIsWelbevanCached(Guid tenant, string version)
        {
            string relativePath = GetWelbevanRelativePath();
            string? welbevanPath = Path.Combine(GetCacheCopyPath(tenant, version), relativePath);
            return File.Exists(welbevanPath);
        }

        /// <summary>
        /// Sends the last saved tenant-file timestamp to the launcher service and writes each
        /// returned file into the tenant folder, with up to ten downloads running at once. Any
        /// failed file makes the whole call throw.
        /// </summary>
        public async Task DownloadTenantFiles(Guid tenant, string version)
        {
            var tenantPath = TenantPath(tenant, version);

            // When there is no .cacheTimestamp file, or its line does not parse, the timestamp
            // falls back to the current local time minus ten years.
            var cacheTimestamp = GetCacheTimestampTenantFiles(tenant, version) ?? DateTimeOffset.Now.AddYears(-10);

            TenantFiles links = await _launcherServiceClient.GetTenantFile(version, tenant, cacheTimestamp);

            string welbevanTenantDirectory = TenantPath(tenant, version);

            if (!Directory.Exists(welbevanTenantDirectory))
            {
                Directory.CreateDirectory(welbevanTenantDirectory);
            }

            // The full path with a trailing separator is the prefix used to reject entries that
            // escape the folder. Without the separator, a sibling folder such as M00x would also
            // match the prefix M00.
            string tenantFullPath = Path.GetFullPath(tenantPath);
            if (!Path.EndsInDirectorySeparator(tenantFullPath))
            {
                tenantFullPath += Path.DirectorySeparatorChar;
            }

            // Each parallel file download uses its own HttpClient.
            var options = new ParallelOptions { MaxDegreeOfParallelism = 10 };
            await Parallel.ForEachAsync(links.Files, options, async (file, token) =>
            {
                using var client = new HttpClient();

                // Server paths use forward slashes and are converted to backslashes before being
                // combined. A null RelativePath throws here and fails the whole call.
                var relativePath = file.RelativePath!.Replace('/', '\\');

                // GetFullPath resolves ".." segments. For example, M00 combined with "..\x.dll"
                // resolves into the version folder, which then fails the prefix check below.
                string filePath = Path.GetFullPath(Path.Combine(tenantPath, relativePath));

                // The comparison ignores case, so prefixes differing only in letter case still
                // match.
                if (!filePath.StartsWith(tenantFullPath, StringComparison.OrdinalIgnoreCase))
                {
                    _logger.LogWarning("Tenant file path outside of tenant folder skipped: {path}", file.RelativePath);
                    return;
                }

                string dir = Path.GetDirectoryName(filePath);

                if (!Directory.Exists(dir))
                {
                    Directory.CreateDirectory(dir);
                }
                
                await using Stream stream = await client.GetStreamAsync(file.DownloadLink, token);
                // FileMode.Create replaces any existing local copy of the file.
                await using var streamToWriteTo = File.Open(filePath, FileMode.Create);
                await stream.CopyToAsync(streamToWriteTo, token);
            });

            // The timestamp advances only when the server returned at least one file. An empty
            // response, or an exception from any download, leaves the previous timestamp in place,
            // so the next request starts from it again.
            if (links.Files!.Any())
            {
                SaveTenantFilesDownloadTimestampToFile(links.CacheDateTime, tenant, version);
            }
        }

        /// <summary>
        /// The value is written with DateTimeOffset's default current-culture format, which
        /// ReadTimestamp parses back with the current culture.
        /// </summary>
        private void SaveTenantFilesDownloadTimestampToFile(DateTimeOffset date, Guid tenant, string version)
        {
            using StreamWriter outputFile = File.CreateText(PathCacheTimestamp(tenant, version));
            outputFile.WriteLine(date);
        }

        /// <summary>
        /// Returns null when the file is missing or its first line is not a date.
        /// </summary>
        private DateTimeOffset? GetCacheTimestampTenantFiles(Guid tenant, string version)
        {
            var path = PathCacheTimestamp(tenant, version);
            return ReadTimestamp(path);
        }

        private string PathCacheTimestamp(Guid tenant, string version)
        {
            return Path.Combine(TenantPath(tenant, version), FilenameCacheTimestamp);
        }

        /// <summary>
        /// Walks an Azure file share directory recursively, mirroring subdirectories into the
        /// tenant folder. It downloads files modified at or after filterEditDate, and also files
        /// that have no LastModified value.
        /// </summary>
        private async Task DownloadTenantFilesTask(ShareDirectoryClient dirClient, DateTimeOffset filterEditDate, Guid tenant, string version, string path = "")
        {
#pragma warning disable CS8604 // Possible null reference argument.
            var options = new ShareDirectoryGetFilesAndDirectoriesOptions
            {
                IncludeExtendedInfo = true,
                Traits = ShareFileTraits.Timestamps
            };

            var items = dirClient.GetFilesAndDirectoriesAsync(options).AsPages();

            // Pages are processed two at a time and items within a page four at a time. Each
            // subdirectory recursion starts its own nested loops, so overall concurrency grows
            // with the depth and width of the tree.
            await Parallel.ForEachAsync(items, new ParallelOptions { MaxDegreeOfParallelism = 2 }, async (page, token) =>
            {
                await Parallel.ForEachAsync(page.Values, new ParallelOptions { MaxDegreeOfParallelism = 4 }, async (item, token) =>
                {
                    if (item.IsDirectory)
                    {
                        var localPath = Path.Combine(TenantPath(tenant, version), path, item.Name);

                        if (!Directory.Exists(localPath))
                        {
                            Directory.CreateDirectory(localPath);
                        }

                        ShareDirectoryClient subDirectoryClient = dirClient.GetSubdirectoryClient(item.Name);
                        // path accumulates the relative location, for example "a" and then "a\b",
                        // so local paths mirror the share.
                        await DownloadTenantFilesTask(subDirectoryClient, filterEditDate, tenant, version, Path.Combine(path, item.Name));
                    }
                    else
                    {
                        if (item.Properties.LastModified != null && item.Properties.LastModified < filterEditDate)
                        {
                            return;
                        }

                        var fileClient = dirClient.GetFileClient(item.Name);
                        var download = await fileClient.DownloadAsync();
                        var localFilePath = Path.Combine(TenantPath(tenant, version), path, item.Name);
                        using var fs = File.OpenWrite(localFilePath);
                        await download.Value.Content.CopyToAsync(fs);
                    }
                });
            });
#pragma warning restore CS8604 // Possible null reference argument.
        }

        /// <summary>
        /// Tenant files live in the M00 subfolder of the version folder, which is also the working
        /// directory of launched processes.
        /// </summary>
        private string TenantPath(Guid tenant, string version)
        {
            return Path.Combine(GetCacheCopyPath(tenant, version), "M00");
        }

        /// <summary>
        /// The layout is base\environment\tenant\version. An unset environment becomes an empty
        /// segment, which Path.Combine skips. The version folder name is rebuilt from the parsed
        /// WelbevanVersion parts rather than taken from the raw string.
        /// </summary>
        public string GetCacheCopyPath(Guid tenant, string versionNumber)
        {
            string cacheCopyBasePath = GetCacheCopyBasePath();

            WelbevanVersion version = WelbevanInfoService.ParsWelbevanVersion(versionNumber);

            var envTmp = _environmentManager.Environment ?? "";
            var cachePath = Path.Combine(cacheCopyBasePath, envTmp, $"{tenant}", ConvertToVersionString(version));
            return cachePath;
        }

        /// <summary>
        /// The root shared by all environments, tenants and versions, and the folder that
        /// CleanCache searches.
        /// </summary>
        public static string GetCacheCopyBasePath()
        {
            string localAppData = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            return Path.Combine(localAppData, CacheCopyFolderName);
        }

        public void CreateDirectoryIfMissing(string welbevanCacheCopyDirectory)
        {
            if (!Directory.Exists(welbevanCacheCopyDirectory))
            {
                Directory.CreateDirectory(welbevanCacheCopyDirectory);
            }
        }

        private static string ConvertToVersionString(WelbevanVersion version)
            => $"{version.YearVersionNumber}.{version.ReleaseVersionNumber}.{version.PatchVersionNumber}.{version.AddionalPrereleaseVersionNumber}";

        private static void ExtractWelbevan(string filePath)
        {
            // Extract to file path directory 
            string? dir = Path.GetDirectoryName(filePath);
#pragma warning disable CS8604 // Possible null reference argument.
            if (dir != null)
            {
                // The overwrite flag replaces files that an earlier extraction left behind.
                ZipFile.ExtractToDirectory(filePath, dir, true);
            }
#pragma warning restore CS8604 // Possible null reference argument.
        }

        private static void DeletePackage(string filePath)
        {
            File.Delete(filePath);
        }

        /// <summary>
        /// A full-package marker satisfies both kinds of request; a client marker satisfies only
        /// client requests. For example, a full request with only .client present returns false and
        /// triggers a full download.
        /// </summary>
        private bool IsWelbevanCached(Guid tenant, string version, bool downloadFullPackage = false)
        {
            if (!downloadFullPackage)
            {
                string pathClient = GetFilePathComplete(tenant, version);

                if (File.Exists(pathClient))
                {
                    return true;
                }
            }

            string pathFull = GetFilePathComplete(tenant, version, true);

            return File.Exists(pathFull);
        }

        /// <summary>
        /// The content is the UTC write time, but the rest of this class only checks whether the
        /// file exists or deletes it.
        /// </summary>
        private void MarkAsComplete(Guid tenant, string version, bool downloadFullPackage = false)
        {
            using StreamWriter outputFile = File.CreateText(GetFilePathComplete(tenant, version, downloadFullPackage));
            outputFile.WriteLine(DateTime.UtcNow);
        }

        private string GetFilePathComplete(Guid tenant, string version, bool downloadFullPackage = false)
        {
            string filename = downloadFullPackage ? FileNameCompleteFull : FileNameComplete;
            return Path.Combine(GetCacheCopyPath(tenant, version), filename);
        }

        /// <summary>
        /// Writes the last-run timestamp first, then starts a separate process for every listed
        /// relative path that exists, logging and skipping missing ones. The started processes are
        /// neither awaited nor tracked.
        /// </summary>
        private async Task RunWelbevan(ExecutionData executionData, bool isRequestingEmergencyMode)
        {
            SaveLastRunTimestampToFile(executionData.Tenant, executionData.Version);

            foreach (var relPath in executionData.RelRunPaths)
            {
                var welbevanPath = Path.Combine(GetCacheCopyPath(executionData.Tenant, executionData.Version), relPath);

                if (!File.Exists(welbevanPath))
                {
                    _logger.LogInformation("Executable not found at " + welbevanPath);
                    continue;
                }

                // The working directory is the tenant folder M00, not the folder that holds the
                // executable.
                var startInfo = new ProcessStartInfo
                {
                    FileName = welbevanPath,
                    WorkingDirectory = TenantPath(executionData.Tenant, executionData.Version),
                };

                bool requiresWelbevanDesktopRefreshToken = CompatibilityHelper.RequiresWelbevanDesktopRefreshToken(executionData.Version);
                if (requiresWelbevanDesktopRefreshToken)
                {
                    // Newer Welbevan desktop versions use the refresh token instead of the access token

                    var refreshToken = _loginManager?.LoginResult?.RefreshToken;
                    // Without a refresh token the variable is simply left unset, and the process
                    // still starts.
                    if (!string.IsNullOrEmpty(refreshToken))
                    {
                        startInfo.EnvironmentVariables["RefreshToken"] = refreshToken;
                    }
                }
                else
                {
                    // For older versions, use the access token
                    AuthorizationCodeFlowTokens tokens = await GetTokens();
                    // GetTokens may refresh the access token first; if it still yields no access
                    // token, neither variable is set.
                    if (!string.IsNullOrEmpty(tokens.AccessToken))
                    {
                        startInfo.EnvironmentVariables["LauncherToken"] = tokens.AccessToken ?? string.Empty;
                        startInfo.EnvironmentVariables["LauncherIdToken"] = tokens.IdToken ?? string.Empty;
                    }
                }

                // Each value is a separate ArgumentList entry, quoted by the system as needed.
                // "-L" and the culture name form one argument, for example "-L de-DE".
                if (!string.IsNullOrEmpty(executionData.WelbevanProtocolArg))
                {
                    startInfo.ArgumentList.Add(executionData.WelbevanProtocolArg);
                }
                if (isRequestingEmergencyMode)
                {
                    startInfo.ArgumentList.Add("-Emergency");
                }
                if (executionData.Culture != null)
                {
                    startInfo.ArgumentList.Add($"-L {executionData.Culture}");
                }

                Process.Start(startInfo);
            }
        }

        /// <summary>
        /// Returns the stored tokens unchanged unless the access token expires within 60 seconds.
        /// In that case it refreshes through the OIDC client and writes the new access, refresh and
        /// id tokens back into the shared LoginResult so later callers reuse them.
        /// </summary>
        private async Task<AuthorizationCodeFlowTokens> GetTokens()
        {
            var result = new AuthorizationCodeFlowTokens();

            result.AccessToken = _loginManager?.LoginResult?.AccessToken;
            var refreshToken = _loginManager?.LoginResult?.RefreshToken;
            result.IdToken = _loginManager?.LoginResult?.IdToken;

            if (string.IsNullOrEmpty(result.AccessToken))
            {
                return result;
            }

            // The JsonWebToken constructor parses the token without validating its signature; only
            // ValidTo, taken from the exp claim, is used.
            var jwtToken = new JsonWebToken(result.AccessToken);

            // A token expiring 30 seconds from now fails this check and is refreshed; one expiring
            // in five minutes is returned as it is.
            if (jwtToken.ValidTo > DateTime.UtcNow.AddSeconds(60))
            {
                _logger.LogInformation("Launcher access token is still valid.");
                return result;
            }

            _logger.LogInformation("Launcher access token is expired.");

            if (string.IsNullOrEmpty(refreshToken))
            {
                _logger.LogInformation("No refresh token is present.");
                return result;
            }

            if (_loginManager?.LoginResult?.OidcClient == null)
            {
                _logger.LogInformation("No OIDC client is present.");
                return result;
            }

            // On error, the old, nearly expired tokens are returned and the launch goes ahead with
            // them.
            RefreshTokenResult refreshTokenResult = await _loginManager.LoginResult.OidcClient.RefreshTokenAsync(refreshToken);
            if (refreshTokenResult.IsError)
            {
                _logger.LogError("Refresh token failed: {error}", refreshTokenResult.Error);
                return result;
            }

            result.AccessToken = refreshTokenResult.AccessToken;
            // The rotated refresh token from the response replaces the old one, both locally and
            // in LoginResult below.
            refreshToken = refreshTokenResult.RefreshToken;

            if (!string.IsNullOrEmpty(refreshTokenResult.IdentityToken))
            {
                result.IdToken = refreshTokenResult.IdentityToken;
                _loginManager.LoginResult.IdToken = refreshTokenResult.IdentityToken;
            }

            _loginManager.LoginResult.AccessToken = result.AccessToken;
            _loginManager.LoginResult.RefreshToken = refreshToken;
            // The handler is replaced so that it carries the new access and refresh tokens.
            _loginManager.LoginResult.RefreshTokenHandler = new RefreshTokenDelegatingHandler(
                _loginManager.LoginResult.OidcClient,
                result.AccessToken,
                refreshToken,
                _loginManager.LoginResult.OidcClient.Options.RefreshTokenInnerHttpHandler);

            return result;
        }

        /// <summary>
        /// Makes one service call and picks the full or client link from its reply.
        /// </summary>
        private async Task<string> GetDownloadUrlWelbevanZip(string versionName, bool downloadFullPackage)
        {
            VersionLinkDto links = await _launcherServiceClient.GetWelbevanVersionPackageDownloadLink(versionName);
            string url = downloadFullPackage ? links.FullPackageLink : links.ClientPackageLink;

            return url;
        }

        private void SaveLastRunTimestampToFile(Guid tenant, string version)
        {
            // Uses the injected clock, whereas CleanCache compares against DateTimeOffset.UtcNow
            // directly.
            var now = _systemClock.UtcNow;
            using StreamWriter outputFile = File.CreateText(PathLastRunTimestamp(tenant, version));
            outputFile.WriteLine(now);
        }

        private string PathLastRunTimestamp(Guid tenant, string version)
            => Path.Combine(GetCacheCopyPath(tenant, version), FilenameLastRunTimestamp);

        /// <summary>
        /// Finds every last-run timestamp file under the base folder and deletes the folder
        /// containing it when the stored time is older than the threshold. Folders without a
        /// readable timestamp are kept. With the default of ten days, a version last run twelve
        /// days ago is deleted and one run nine days ago is kept.
        /// </summary>
        public void CleanCache(int? daysThreshold = null)
        {
            DateTimeOffset deadline = DateTimeOffset.UtcNow.AddDays(-1 * (daysThreshold ?? DefaultWelbevanCacheDaysThreshold));

#pragma warning disable CS8604 // Possible null reference argument.
            // Throws when the base folder does not exist; DownloadAndRun catches that and only
            // logs a warning.
            string[] lastRunTimestampFiles = Directory.GetFiles(GetCacheCopyBasePath(), "*" + FilenameLastRunTimestamp, SearchOption.AllDirectories);

            var removableVersions = lastRunTimestampFiles
                .Where(x =>
                {
                    DateTimeOffset? lastRunTimestamp = ReadTimestamp(x);

                    return lastRunTimestamp != null && lastRunTimestamp < deadline;
                })
                .ToList();

            foreach (var removableVersion in removableVersions)
            {
                DeleteWelbevanFolder(Path.GetDirectoryName(removableVersion));
            }
#pragma warning restore CS8604 // Possible null reference argument.
        }

        /// <summary>
        /// Deletes the completion markers first, so if a later step throws, the folder no longer
        /// counts as cached and the next launch downloads again. Because the last-run file stays
        /// until the final delete, a partial failure leaves it behind for the next CleanCache to
        /// find.
        /// </summary>
        private void DeleteWelbevanFolder(string path)
        {
            if (!Directory.Exists(path))
            {
                return;
            }

            File.Delete(Path.Combine(path, FileNameCompleteFull));
            File.Delete(Path.Combine(path, FileNameComplete));

            // Recursively delete all files and directories (but keep the timestamp file till the end)

            var fileSystemEntries = Directory.GetFileSystemEntries(path, "*", SearchOption.TopDirectoryOnly);

            foreach (var fsEntry in fileSystemEntries)
            {
                var attr = File.GetAttributes(fsEntry);

                if (Path.GetFileName(fsEntry) == FilenameLastRunTimestamp)
                {
                    continue;
                }

                if (attr.HasFlag(FileAttributes.Directory))
                    Directory.Delete(fsEntry, true);
                else
                    File.Delete(fsEntry);
            }

            // This final recursive delete removes the timestamp file and the folder itself.
            Directory.Delete(path, true);
        }

        /// <summary>
        /// Reads only the first line and returns null when the file is missing, empty or not
        /// parseable as a date in the current culture.
        /// </summary>
        private DateTimeOffset? ReadTimestamp(string path)
        {
            if (!File.Exists(path))
            {
                return null;
            }

            using (StreamReader file = new StreamReader(path))
            {
                string? text = file.ReadLine();
                if (DateTimeOffset.TryParse(text, out var value))
                {
                    return value;
                }
            }

            return null;
        }

        /// <summary>
        /// Each label property reads the resource anew on every access, using the current UI
        /// culture.
        /// </summary>
        private static string LabelWaitInfoCacheCopy
            => _rm.GetString("LabelWaitInfoCacheCopy") ?? "";

        private static string LabelWaitInfoCacheCopyTentantFiles
            => _rm.GetString("LabelWaitInfoCacheCopyTentantFiles") ?? "";

        private static string LabelWaitInfoUnpack
            => _rm.GetString("LabelWaitInfoUnpack") ?? "";

        private static string LabelWaitInfoStarting
            => _rm.GetString("LabelWaitInfoStarting") ?? "";

        private static string LabelWaitInfoRequestLock
            => _rm.GetString("LabelWaitInfoRequestLock") ?? "";

        /// <summary>
        /// The same text serves as the log message and as the result's warning.
        /// </summary>
        private static string WarningTenantFilesCouldNotBeDownloaded
            => _rm.GetString("WarningTenantFilesCouldNotBeDownloaded") ?? "";
    }
}
