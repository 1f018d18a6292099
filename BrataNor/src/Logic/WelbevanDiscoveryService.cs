/*
 * Fetches discovery documents per tenant from a discovery URL that depends on the environment, and
 * keeps successful fetches in memory for the lifetime of the object. When the fetch fails, a
 * document cached on disk for the same URL and tenant is used instead. That disk copy is not kept
 * in memory, so the next call tries the network again. In both cases, public string properties of
 * the document can be replaced by app settings with the same names.
 */
using System.Configuration;
using System.Net.Http;
using System.Reflection;
using System.Web;
using Welbevan.DiscoveryService.Client;
using Welbevan.DiscoveryService.Shared.Api;
using Welbevan.DiscoveryService.Shared.Cache;
using Root.Tools.WebClient;

namespace BrataNor.Logic;

public class WelbevanDiscoveryService
{
    const string Https = "https://";
    const string WelbevanDomain = "welbevan.example";
    const string DiscoverySubDomain = "discovery";
    private readonly EnvironmentManager _environmentManager;
    /// <summary>
    /// Keyed by tenant id, with Guid.Empty for the tenant-less document.
    /// </summary>
    private readonly Dictionary<Guid,DiscoveryDocument> _discoveryDocument = new();

    public WelbevanDiscoveryService(EnvironmentManager environmentManager)
    {
        this._environmentManager = environmentManager;
    }

    /// <summary>
    /// Guid.Empty selects the tenant-less endpoint and is also the key under which that document is
    /// kept.
    /// </summary>
    public async Task<DiscoveryDocument> GetDiscoveryDocument()
    {
        return await GetDiscoveryDocument(Guid.Empty);
    }
    public async Task<DiscoveryDocument> GetDiscoveryDocument(Guid tenantId)
    {
        // A hit returns the same document object as earlier calls.
        if (!_discoveryDocument.TryGetValue(tenantId, out DiscoveryDocument? discoveryDocument))
        {
            try
            {
                var url = GetDiscoveryUrl(this._environmentManager.Environment);

                DiscoveryServiceClient discoveryClient = new DiscoveryServiceClient(new DiscoveryServiceHttpRestClient(url));
                if (tenantId == Guid.Empty)
                {
                    discoveryDocument = await discoveryClient.GetDiscovery();
                }
                else
                {
                    discoveryDocument = await discoveryClient.GetDiscovery(tenantId);
                }
                // Overrides are applied before the document is stored, so later hits already
                // contain them.
                OverwriteFromExeConfig(discoveryDocument);
                _discoveryDocument.TryAdd(tenantId, discoveryDocument);
            }
            catch
            {
                // Any exception in the fetch or the overrides lands here. If the disk cache has no
                // document either, ArgumentNullException is thrown with the tenant and
                // environment.
                discoveryDocument =
                    await new DiscoveryDocumentLocalDiskCache().GetCachedDocument(
                        GetDiscoveryUrl(this._environmentManager.Environment), tenantId) ??
                    throw new ArgumentNullException(
                        $"No document found on disk for tenant: {tenantId} on enviroment '{_environmentManager.Environment}'");
            
                // Overrides apply to the disk copy as well.
                OverwriteFromExeConfig(discoveryDocument);
            }
            
        }

        return discoveryDocument;
    }

    private void OverwriteFromExeConfig(DiscoveryDocument document)
    {
        if (document is null)
        {
            throw new ArgumentNullException(nameof(document));
        }

        // Retrieve all string properties of the DiscoveryDocument class
        var properties = GetDiscoveryDocumentUrlProperties();
        foreach (var property in properties)
        {
            var propertyName = property.Name; // Use the property name as the key to look up config values
            // The property name is the config key. Example: an app setting "CoreServiceUrl"
            // replaces the document's CoreServiceUrl, while a blank setting leaves the value
            // unchanged.
            if (TryGetConfigValue(propertyName, out string configValue))
            {
                property.SetValue(document, configValue);
            }
        }
    }

    public static IEnumerable<PropertyInfo> GetDiscoveryDocumentUrlProperties()
    {
        var bindingFlags =
            BindingFlags.Instance |
            BindingFlags.Public |
            BindingFlags.GetProperty |
            BindingFlags.SetProperty;
        // Only properties whose declared type is string are returned.
        return typeof(DiscoveryDocument).GetProperties(bindingFlags)
            .Where(x => x.PropertyType == typeof(string));
    }
    
    private bool TryGetConfigValue(string key, out string value)
    {
        // A missing key reads as null and becomes empty, so it reports false, the same as a
        // whitespace value.
        value = ConfigurationManager.AppSettings[key] ?? string.Empty;
        if (string.IsNullOrWhiteSpace(value))
        {
            return false;
        }

        // Surrounding whitespace is removed from values that are used.
        value = value.Trim();
        return true;
    }

    private string GetDiscoveryUrl(string? env)
    {
        if (string.IsNullOrWhiteSpace(env))
        {
            return $"{Https}{DiscoverySubDomain}.{WelbevanDomain}/";
        }

        var url = $"{Https}{DiscoverySubDomain}.{env}.{WelbevanDomain}/";

        return url;
    }
}
