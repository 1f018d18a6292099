/*
 * Builds a share path for tenant files from a settable environment name and uses the "prod" suffix
 * when the name is null, empty or whitespace.
 */
namespace BrataNor.Logic;

public class EnvironmentManager
{
    private const string ShareTenantDomainPath = ".file.core.windows.net\\tenantdata";
    private const string ShareTenantSubDomainPath = "\\\\appdeploystore";
    private const string ShareTenantSubDomainPathProdSuffix = "prod";
    
    public string? Environment { get; set; } = null;

    public string GetShareTenantFilesPath()
    {
        var tenantEnv = string.IsNullOrWhiteSpace(this.Environment) ? ShareTenantSubDomainPathProdSuffix : this.Environment;
        var path = GetShareTenantFilesPath(tenantEnv);
        return path;
    }

    private string GetShareTenantFilesPath(string suffix)
    {
        // No separator is added around the suffix. Example: "test" gives
        // "\\appdeploystoretest.file.core.windows.net\tenantdata".
        var path = ShareTenantSubDomainPath + suffix + ShareTenantDomainPath;
        return path;
    }
}
