/*
 * Reads per-tenant launch settings (working directory, executable path, tenant id) from the
 * current user's registry. There are two lookups. One takes a tenant GUID and adds the current
 * environment as a prefix. The other takes a folder name, works only when no environment is set,
 * and parses the tenant id from the key. Both always return a result object, logging any exception
 * and leaving fields unset when a key or value is absent.
 */
using BrataNor.Model;
using Microsoft.Win32;
using Serilog;

namespace BrataNor.Logic;

public class RegistryManager
{
    private readonly EnvironmentManager _environmentManager;
    private const string protocolNameWelbevan = "welbevan";
    private const string registryKeyNameExecuteablePath = "ExecutablePath";
    private const string registryKeyNameWorkingDirectory = "WorkingDirectory";
    private const string registryKeyNameTenantId = "TenantId";

    public RegistryManager(EnvironmentManager environmentManager)
    {
        _environmentManager = environmentManager;
    }

    public WelbevanTenantRegistryKey FindWelbevanRegistryKeys(Guid tenantId)
    {

        // Never null: a missing key or an exception leaves this object partly or fully empty.
        WelbevanTenantRegistryKey welbevanTenantRegistryKey = new();

        try
        {
            string? environment = _environmentManager.Environment;

            using RegistryKey? key = GetRegistryKey(CombineTenantWithEnvironment(tenantId, environment));
            // TenantId is set before the key check, so the caller gets the id back even when no
            // key exists.
            welbevanTenantRegistryKey.TenantId = tenantId;
            if (key is null) return welbevanTenantRegistryKey;

            // A missing value yields null through the null default, and any stored type is turned
            // into its string form.
            welbevanTenantRegistryKey.WorkingDirectory = key.GetValue(registryKeyNameWorkingDirectory, null)?.ToString();
            welbevanTenantRegistryKey.ExecutablePath = key.GetValue(registryKeyNameExecuteablePath, null)?.ToString();
            return welbevanTenantRegistryKey;
        }
        catch (Exception ex)
        {
            Log.Error(ex.ToString());
        }

        return welbevanTenantRegistryKey;
    }

    public WelbevanTenantRegistryKey FindWelbevanRegistryKeys(string tenantFolderName)
    {

        WelbevanTenantRegistryKey welbevanTenantRegistryKey = new();

        try
        {
            string? environment = _environmentManager.Environment;

            // An empty folder name returns an empty result without touching the registry.
            if (string.IsNullOrEmpty(tenantFolderName)) return welbevanTenantRegistryKey;
            // With any non-empty environment this lookup is skipped, and it returns an empty
            // result.
            if (!string.IsNullOrEmpty(environment)) return welbevanTenantRegistryKey;

            using RegistryKey? key = GetRegistryKey(tenantFolderName);
            if (key is null) return welbevanTenantRegistryKey;

            welbevanTenantRegistryKey.WorkingDirectory = key.GetValue(registryKeyNameWorkingDirectory, null)?.ToString();
            welbevanTenantRegistryKey.ExecutablePath = key.GetValue(registryKeyNameExecuteablePath, null)?.ToString();
            string? tenantId = key.GetValue(registryKeyNameTenantId, null)?.ToString();

            // TenantId stays at its default when the value is missing or does not parse as a GUID.
            if (Guid.TryParse(tenantId, out Guid tenantGuid))
                welbevanTenantRegistryKey.TenantId = tenantGuid;
            return welbevanTenantRegistryKey;
        }
        catch (Exception ex)
        {
            // Logs and falls through, so paths read before a later failure are still returned.
            Log.Error(ex.ToString());
        }

        return welbevanTenantRegistryKey;
    }

    /// <summary>
    /// Looks under HKCU\Software\Classes\welbevan\&lt;tenant&gt;, read-only, and returns null as
    /// soon as any level is absent.
    /// </summary>
    private RegistryKey? GetRegistryKey(string tenant)
    {
        //If registry not exists -> return
        using RegistryKey? registryKeyClasses = Registry.CurrentUser.OpenSubKey(@"Software\Classes", false);
        if (registryKeyClasses is null) return null;

        using RegistryKey? registryKeyProtocol = registryKeyClasses.OpenSubKey(protocolNameWelbevan, false);
        if (registryKeyProtocol is null) return null;

        // Not disposed here, because it is returned and the caller's using statement owns it. The
        // two parent keys above are disposed when this method exits.
        RegistryKey? registryKeyTenant = registryKeyProtocol.OpenSubKey(tenant, false);
        if (registryKeyTenant is null) return null;

        return registryKeyTenant;
    }

    /// <summary>
    /// A null environment gives the bare GUID string, and "dev" gives "dev/&lt;guid&gt;". An empty
    /// environment is not null, so it still gets the prefix and gives "/&lt;guid&gt;".
    /// </summary>
    private string CombineTenantWithEnvironment(Guid tenantId, string? environment)
    {
        string tenant = tenantId.ToString();
        if (environment is not null)
        {
            tenant = environment + "/" + tenant;
        }

        return tenant;
    }
}
