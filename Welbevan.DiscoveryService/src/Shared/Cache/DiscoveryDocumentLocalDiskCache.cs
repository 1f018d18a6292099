/*
 * Stores one DiscoveryDocument per environment and tenant as a JSON file under the user's
 * application-data folder, and reads it back. The environment segment of the path comes from
 * GetEnvironment parsing the discovery service URL, so one tenant gets separate files for
 * different environments. Reads fall back to the Guid.Empty tenant's file and turn every failure
 * into null. Writes truncate and rewrite the file, retrying while another handle holds it.
 */
using System;
using System.IO;
using System.Text.Json;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Welbevan.DiscoveryService.Shared.Api;

namespace Welbevan.DiscoveryService.Shared.Cache
{
    /// <summary>
    /// Document cache on user data folder.
    /// </summary>
    public class DiscoveryDocumentLocalDiskCache : IDiscoveryDocumentCache
    {
        private const string DirectoryNameRootStorage = "vendor-data";

        /// <summary>
        /// Environment folder path for given tenant id.
        /// Uses Environment.SpecialFolder.ApplicationData for cached data
        /// </summary>
        private string GetTenantFolderPath(string discoveryServiceUrl, Guid tenantId) =>
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                DirectoryNameRootStorage, GetEnvironment(discoveryServiceUrl), tenantId.ToString());

        private string GetDiscoveryDocumentCacheFilePath(string discoveryServiceUrl, Guid tenantId) =>
            Path.Combine(GetTenantFolderPath(discoveryServiceUrl, tenantId), "discoveryDocument.json");

        /// <summary>
        /// Returns null when neither the tenant file nor the Guid.Empty fallback file exists, or
        /// when reading fails. If the tenant file exists it is always used, even when unreadable;
        /// in that case null is returned and the fallback is never tried.
        /// </summary>
        public async Task<DiscoveryDocument> GetCachedDocument(string discoveryServiceUrl, Guid tenantId)
        {
            var cacheFile = GetDiscoveryDocumentCacheFilePath(discoveryServiceUrl, tenantId);

            if (!File.Exists(cacheFile))
            {
                cacheFile = GetDiscoveryDocumentCacheFilePath(discoveryServiceUrl, Guid.Empty);
                if (!File.Exists(cacheFile))
                    return null;
            }
            return await ReadDocumentFromDisk(cacheFile);
        }

        private async Task<DiscoveryDocument> ReadDocumentFromDisk(string path)
        {
            // The catch turns any exception, such as malformed JSON or a locked file, into null,
            // which callers cannot tell apart from a missing cache.
            try
            {
                // FileShare.Read lets several readers open the file together, but it makes a
                // concurrent writer's exclusive open fail, and WriteDocumentCache answers that by
                // retrying.
                using var fileStream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read);
                return await JsonSerializer
                    .DeserializeAsync<DiscoveryDocument>(fileStream);
            }
            catch
            {
                // ignored
                return null;
            }
        }

        public async Task WriteDocumentCache(DiscoveryDocument discoveryDocument, string discoveryServiceUrl, Guid tenantId)
        {
            var cacheDirectory = GetTenantFolderPath(discoveryServiceUrl, tenantId);

            if (!Directory.Exists(cacheDirectory))
            {
                Directory.CreateDirectory(cacheDirectory);
            }
            var cacheFile = GetDiscoveryDocumentCacheFilePath(discoveryServiceUrl, tenantId);
            {
                // Ten attempts with a 10 ms pause after each failed attempt except the last, so
                // about 90 ms of waiting in total before the final exception reaches the caller.
                const int retries = 10;
                for (var i = 0; i < retries; i++)
                {
                    try
                    {
                        // FileShare.None makes the open fail while any reader still has the file
                        // open; that lands in the catch and triggers a retry.
                        using var fileStream = new FileStream(cacheFile,
                            FileMode.OpenOrCreate, 
                            FileAccess.Write, 
                            FileShare.None);
                            // OpenOrCreate keeps the existing bytes, so this truncation is what
                            // removes the old content. Without it, a shorter new document would
                            // leave the tail of the old JSON behind and corrupt the file.
                            fileStream.SetLength(0);
                            await JsonSerializer.SerializeAsync(fileStream, discoveryDocument);
                            break;
                        
                    }
                    catch
                    {
                        // ignore any reasons,  keep last valid cache file,
                        if (i == (retries - 1)) throw;
                        // wait until last read is finished
                        await Task.Delay(10);
                    }
                }
            }
        }

        /// <summary>
        /// Environment string from discovery service url
        /// </summary>
        public static string GetEnvironment(string discoveryServiceUrl)
        {
            // \w+ cannot span dots, so only the label directly before the welbevan.example suffix
            // is captured. For hosts a.b.dev plus that suffix, the match starting at ".b" fails
            // and the one at ".dev" succeeds, giving "dev".
            const string regexPattern = @"\.(?<environment>\w+)\.welbevan\.example";
            var regexMatch = Regex.Match(discoveryServiceUrl, regexPattern);
            if (regexMatch.Success)
                return regexMatch.Groups["environment"].Value;
            // Every URL without a match yields the same environment segment, so all such URLs
            // share one cache folder per tenant.
            return string.Empty;
        }
    }
}
