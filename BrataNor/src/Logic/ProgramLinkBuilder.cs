/*
 * Writes a desktop .url shortcut whose URL uses the bratanor: scheme and whose icon depends on the
 * tenant's theme color. Before the file is written, the icons embedded in the assembly are copied
 * to the cache copy base path, so the IconFile entry points to a file on disk. The color comes
 * from WelbevanInfoService, which returns blue when no one is logged in or the tenant is not
 * listed. A missing tenant id also gives the blue icon.
 */
using Welbevan.IdentityService.Shared.ApiDto.Enum;
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using Root.Tools.Standard;

namespace BrataNor.Logic;

public class ProgramLinkBuilder
{
    private readonly WelbevanInfoService _welbevanInfoService;
    private const string IconBlue = "Root.ico";
    private const string IconGreen = "rootGreen.ico";
    private const string IconPurple = "rootPurple.ico";
    private const string IconRed = "rootRed.ico";

    public ProgramLinkBuilder(WelbevanInfoService welbevanInfoService)
    {
        _welbevanInfoService = welbevanInfoService;
    }

    /// <summary>
    /// Writes an Internet shortcut to the desktop that opens the bratanor: scheme, overwriting any
    /// existing link with the same name.
    /// </summary>
    public async Task CreateDeskopInternetShortcut(string? version, Guid? tenantId, string env, string? linkName)
    {
        // Icons are extracted on every call and replace earlier copies, so the icon path written
        // below exists even on first use.
        ExtractEmbeddedIconsToCopyBasePath();
        var urlBuilder = new StringBuilder();
        urlBuilder.AppendLine("[InternetShortcut]");

        // Example: env "test", a tenant id and version "2024.2.1" give "URL=bratanor:test/<tenant
        // id>?version=2024.2.1".
        urlBuilder.Append("URL=bratanor:");
        // When env is null, the URL continues directly with the tenant id.
        if (env != null)
        {
            urlBuilder.Append($"{env}/");
        }

        if (tenantId != null)
        {
            urlBuilder.Append(tenantId);
        }

        // The version query is added even without a tenant. Example: env "test" and version
        // "2024.2.1" give "bratanor:test/?version=2024.2.1".
        if (version != null)
        {
            urlBuilder.Append($"?version=");
            urlBuilder.Append(version);
        }

        urlBuilder.AppendLine();

        urlBuilder.AppendLine("IconIndex=0");
        urlBuilder.Append("IconFile=");
        urlBuilder.AppendLine(await GetIconPath(tenantId));

        var desktopPath = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
        // A null linkName gives a file named just ".url".
        File.WriteAllText(Path.Combine(desktopPath, linkName + ".url"), urlBuilder.ToString());
    }

    private async Task<string> GetIconPath(Guid? tenantId)
    {
        var basePath = CacheCopy.GetCacheCopyBasePath();

        // Without a tenant id, the identity service is not asked.
        if (tenantId == null)
        {
            return Path.Combine(basePath, IconBlue);
        }
        var tenantColor = await _welbevanInfoService.GetTenantColor(tenantId!.Value);
        switch (tenantColor)
        {
            case ThemeColor.Blue:
                return Path.Combine(basePath, IconBlue);
            case ThemeColor.Green:
                return Path.Combine(basePath, IconGreen);
            case ThemeColor.Purple:
                return Path.Combine(basePath, IconPurple);
            case ThemeColor.Red:
                return Path.Combine(basePath, IconRed);
            // A theme color other than these four throws instead of falling back to blue.
            default:
                throw new ArgumentOutOfRangeException("Tenant Color out of range");
        }
    }

    public static void ExtractEmbeddedIconsToCopyBasePath()
    {
        var basePath = CacheCopy.GetCacheCopyBasePath();
        // CreateDirectory also succeeds when the folder already exists, so repeated calls do not
        // fail here.
        Directory.CreateDirectory(basePath);
        ExtractEmbeddedIcons(basePath);
    }

    private static void ExtractEmbeddedIcons(string outputDirectory)
    {
        var resourceFolder = "BrataNor.Image";

        var assembly = Assembly.GetExecutingAssembly();
        var resourceNames = assembly.GetManifestResourceNames();

        foreach (var resourceName in resourceNames)
        {
            // Only manifest resources whose names begin with "BrataNor.Image" are extracted.
            if (resourceName.StartsWith(resourceFolder))
            {
                var fileName = Path.GetFileName(resourceName);
                // Resource names use dots as separators, so only the last two segments, name and
                // extension, are kept: "BrataNor.Image.rootRed.ico" becomes "rootRed.ico".
                var splitFileName = fileName.Split('.');

                // A name with no dot has no extension and is skipped.
                if (splitFileName.Length < 2)
                {
                    continue;
                }

                var extractedFilePath = Path.Combine(outputDirectory, splitFileName[^2] + "." + splitFileName[^1]);
                using var stream = assembly.GetManifestResourceStream(resourceName);
                if (stream == null)
                {
                    continue;
                }
                // FileMode.Create replaces an existing file with the same name.
                using var fileStream = new FileStream(extractedFilePath, FileMode.Create);
                stream.CopyTo(fileStream);
            }
        }
    }
}
