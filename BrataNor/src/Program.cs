using System.Web;
using BrataNor.Logic;
using BrataNor.Model;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Internal;
using Microsoft.Extensions.Logging;
using Serilog;
using Welbevan.LauncherService.Client;
using Welbevan.LauncherService.Client.Interface;

namespace BrataNor;

/// <summary>
/// Starts the launcher: the window without an argument, otherwise the bratanor: or welbevan: link given.
/// </summary>
public static class Program
{
    private const string BratanorScheme = "bratanor:";
    private const string WelbevanScheme = "welbevan:";

    [STAThread]
    public static void Main(string[] args)
    {
        // Serilog's static Log and every ILogger<T> write to the same file.
        Log.Logger = new LoggerConfiguration()
            .MinimumLevel.Debug()
            .WriteTo.File(Path.Combine(CacheCopy.GetCacheCopyBasePath(), "BrataNor.log"))
            .CreateLogger();

        try
        {
            var services = CreateServices();
            services.AddSingleton<App>();
            services.AddSingleton<MainWindow>();
            using var serviceProvider = services.BuildServiceProvider();
            Start(args, serviceProvider);
        }
        catch (Exception ex)
        {
            Log.Fatal(ex, "BrataNor ended with an error");
        }
        finally
        {
            Log.CloseAndFlush();
        }
    }

    /// <summary>
    /// The launcher's classes; Main adds the windows.
    /// </summary>
    internal static ServiceCollection CreateServices()
    {
        var services = new ServiceCollection();
        services.AddLogging(builder => builder.SetMinimumLevel(Microsoft.Extensions.Logging.LogLevel.Debug).AddSerilog());
        services.AddSingleton<EnvironmentManager>();
        services.AddSingleton<LoginManager>();
        services.AddSingleton<WelbevanDiscoveryService>();
        services.AddSingleton<RegistryManager>();
        services.AddSingleton<ILauncherServiceHttpRestClient, LauncherServiceHttpRestClient>();
        services.AddSingleton<ILauncherServiceClient, LauncherServiceClient>();
        services.AddSingleton<WelbevanInfoService>();
        services.AddSingleton<ISystemClock, SystemClock>();
        services.AddSingleton<CacheCopy>();
        services.AddSingleton<ProgramLinkBuilder>();
        services.AddSingleton<ProgramStarter>();
        return services;
    }

    private static void Start(string[] args, IServiceProvider serviceProvider)
    {
        var programStarter = serviceProvider.GetRequiredService<ProgramStarter>();
        if (args.Length == 0)
        {
            programStarter.RunGui();
        }
        else if (args[0].StartsWith(BratanorScheme, StringComparison.OrdinalIgnoreCase))
        {
            var (environment, tenantId, version) = ParseBratanorLink(args[0]);
            serviceProvider.GetRequiredService<EnvironmentManager>().Environment = environment;
            programStarter.Run(false, tenantId, version, null, null);
        }
        else if (args[0].StartsWith(WelbevanScheme, StringComparison.OrdinalIgnoreCase))
        {
            programStarter.Run(ParseWelbevanLink(args[0]));
        }
        else
        {
            Log.Warning("Unknown argument {argument}", args[0]);
        }
    }

    /// <summary>
    /// Reads a link as ProgramLinkBuilder writes it: "bratanor:[env/][tenantId][?version=V]". An empty
    /// environment counts as none.
    /// </summary>
    internal static (string? Environment, Guid? TenantId, string? Version) ParseBratanorLink(string link)
    {
        var path = link.Substring(BratanorScheme.Length);
        string? version = null;
        var queryStart = path.IndexOf('?');
        if (queryStart >= 0)
        {
            version = HttpUtility.ParseQueryString(path.Substring(queryStart + 1))["version"];
            path = path.Substring(0, queryStart);
        }

        var slash = path.LastIndexOf('/');
        var environment = slash > 0 ? path.Substring(0, slash) : null;
        Guid? tenantId = Guid.TryParse(path.Substring(slash + 1), out var id) ? id : null;
        return (environment, tenantId, version);
    }

    /// <summary>
    /// The first path segment of a welbevan: link names the tenant, by id or by folder name.
    /// </summary>
    internal static WelbevanLinkData ParseWelbevanLink(string link)
    {
        var segment = link.Substring(WelbevanScheme.Length).TrimStart('/').Split('/', '?')[0];
        var isTenantId = Guid.TryParse(segment, out var tenantId);
        return new WelbevanLinkData
        {
            TenantId = isTenantId ? tenantId : null,
            TenantFolderName = isTenantId ? null : segment,
            Arg = link,
        };
    }
}
