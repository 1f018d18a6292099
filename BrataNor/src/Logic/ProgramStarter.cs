/*
 * Coordinates starting the Welbevan client from the launcher. It resolves a tenant's version,
 * checks whether that version is cached, runs the external login, and then runs the client or the
 * support tool behind a progress screen. Link data is first matched against registry entries, and
 * entries without a tenant id start a legacy executable directly. An emergency path starts a
 * cached copy without login, and an offline start follows when the login reports a request to
 * start without login. The login scopes and client id depend on whether the version still requires
 * the desktop refresh token.
 */
using System;
using System.Threading.Tasks;
using Flurl;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Welbevan.OidcLogin.Wpf.Dto;
using BrataNor.Model;
using Root.Tools.Standard;
using System.Windows;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Collections.Generic;
using System.Resources;
using Welbevan.OidcLogin.Wpf;

namespace BrataNor.Logic;

public class ProgramStarter
{
    private readonly WelbevanInfoService _welbevanVersionInfoService;
    private readonly IServiceProvider _serviceProvider;
    private readonly CacheCopy _cacheCopy;
    private readonly LoginManager _loginManager;
    private readonly WelbevanDiscoveryService _discoveryService;
    private readonly RegistryManager _registryManager;
    private readonly ILogger<ProgramStarter> _logger;

    /// <summary>
    /// Client id for versions that require the desktop refresh token.
    /// </summary>
    internal const string WelbevanDesktopClientId = "<desktop-client-id>";
    /// <summary>
    /// Client id for all other versions.
    /// </summary>
    internal const string LauncherClientId = "<launcher-client-id>";

    public ProgramStarter(
        WelbevanInfoService welbevanVersionInfoService, 
        IServiceProvider serviceProvider, 
        CacheCopy cacheCopy, 
        LoginManager loginManager, 
        WelbevanDiscoveryService discoveryService, 
        RegistryManager registryManager,
        ILogger<ProgramStarter> logger)
    {
        _welbevanVersionInfoService = welbevanVersionInfoService;
        _serviceProvider = serviceProvider;
        _cacheCopy = cacheCopy;
        _loginManager = loginManager;
        _discoveryService = discoveryService;
        _registryManager = registryManager;
        _logger = logger;
    }

    internal void RunGui()
    {
        // If no App is registered, nothing runs.
        var app = _serviceProvider.GetService<App>();
        app?.Run();
    }

    internal void RunEmergency(Guid requestedTenantId)
    {
        // Blocks until the version is fetched; a non-OK response from the core service throws out
        // of this method.
        var version = TaskExtension.RunTaskSynchronously(() => _welbevanVersionInfoService.GetVersionFromCoreService(requestedTenantId));

        if (_cacheCopy.CheckIsWelbevanCached(requestedTenantId, version))
        {
            // Passes true here, while the offline start in Run passes false.
            _cacheCopy.RunWelbevanOffline(requestedTenantId, version, true);
        }
        else
        {
            _logger.LogWarning(LabelCachedWelbevanNotFound);
            MessageBox.Show(LabelCachedWelbevanNotFound, LabelWarning, MessageBoxButton.OK, MessageBoxImage.Warning);
        }
    }

    internal void Run(WelbevanLinkData welbevanLinkData)
    {
        // A tenant id in the link takes precedence; otherwise the entry is looked up by folder
        // name.
        var registryEntry = welbevanLinkData.TenantId is not null
            ? _registryManager.FindWelbevanRegistryKeys(welbevanLinkData.TenantId.Value)
            : _registryManager.FindWelbevanRegistryKeys(welbevanLinkData.TenantFolderName!); //tenantFolderName is not null if TenantId is null

        // An entry without a tenant id is a legacy install, started from its registered path
        // without login.
        if (registryEntry.TenantId is null)
        {
            //start legacy welbevan
            var executablePath = registryEntry.ExecutablePath;
            var workingDirectory = registryEntry.WorkingDirectory;

            // The executable must exist and lie outside the cache copy base path, and its working
            // directory must exist. Otherwise nothing starts and no message is shown.
            var isValid = !string.IsNullOrWhiteSpace(executablePath)
                          && !executablePath.StartsWith(CacheCopy.GetCacheCopyBasePath())
                          && File.Exists(executablePath)
                          && !string.IsNullOrWhiteSpace(workingDirectory)
                          && Directory.Exists(workingDirectory);
            if (isValid)
            {
                var processStartInfo = new ProcessStartInfo
                {
                    FileName = executablePath,
                    WorkingDirectory = workingDirectory,
                };

                // ArgumentList passes the link argument as one argument and quotes it when it
                // contains spaces.
                if (!string.IsNullOrEmpty(welbevanLinkData.Arg))
                {
                    processStartInfo.ArgumentList.Add(welbevanLinkData.Arg);
                }
                Process.Start(processStartInfo);
            }
        }
        else
        {
            // Entries with a tenant id go through the login flow with no version or user name, so
            // the version is fetched from the core service.
            Run(false, registryEntry.TenantId, null, null, welbevanLinkData.Arg);
        }
    }

    internal void Run(bool openSupportTools, Guid? requestedTenantId, string? requestedVersion, string? userName, string? arg)
    {
        var useCache = false;
        string? version = null;

        // An explicit version wins; otherwise the tenant's core service is asked. Without either a
        // version or a tenant, version stays null.
        if (!string.IsNullOrEmpty(requestedVersion))
        {
            version = requestedVersion;
        }
        else if (requestedTenantId != null && string.IsNullOrEmpty(requestedVersion))
        {
            version = TaskExtension.RunTaskSynchronously(() => _welbevanVersionInfoService.GetVersionFromCoreService(requestedTenantId.Value));
        }

        // The cache is only checked when both tenant and version are known; the result is handed
        // to the login.
        if (requestedTenantId != null && version is not null)
        {
            useCache = _cacheCopy.CheckIsWelbevanCached(requestedTenantId.Value, version);
        }


        // When neither a version nor a tenant was given, version is null here.
        // RequiresWelbevanDesktopRefreshToken then returns false, which selects the launcher
        // client parameters.
        var loginParameters = TaskExtension.RunTaskSynchronously(() => GetLoginParameters(requestedTenantId, userName, version));


        var result = LoginProvider.StartExternalLogin(loginParameters, useCache);

        // A null result ends the run without any message.
        if (result is null)
        {
            return;
        }

        if (result.IsSuccessful)
        {
            _loginManager.LoginResult = result;

            // The first tenant in the login result is used from here on, which may differ from the
            // requested one. First throws if the result lists no tenant.
            var tenantId = result.TenantAccessIds.First();
            //version can be null in case no Version is requested and we are loged in but offline mode so we need to get the version of the cache
            version ??= TaskExtension.RunTaskSynchronously(() =>
                _welbevanVersionInfoService.GetVersionFromCoreService(tenantId));

            // The core service lookup returns ServiceVersionNotFound ("N/A") when the discovery
            // document has no core service URL.
            if (version == null || version == WelbevanInfoService.ServiceVersionNotFound)
            {
                MessageBox.Show(
                    LabelNoCoreServiceForTenant,
                    LabelWarning,
                    MessageBoxButton.OK,
                    MessageBoxImage.Warning);
                return;
            }

            // The progress screen receives the login result and calls the private Run with this
            // tenant and version and the user's UI culture from that result.
            var progressScreenManager =
                new ProgressScreenManager<RootLoginResult>(
                    (rootLoginResult, progress) => Run(tenantId, version, progress, openSupportTools, arg, rootLoginResult.UserUiCulture));
            progressScreenManager.Show(result);
        }
        else if (result.HasRequestedStartWithoutLogin && requestedTenantId.HasValue)
        {
            // The offline start needs a requested tenant. If no version is known yet, it is still
            // fetched from the core service, so a failed request throws here.
            version ??= TaskExtension.RunTaskSynchronously(() =>
                _welbevanVersionInfoService.GetVersionFromCoreService(requestedTenantId.Value));

            _cacheCopy.RunWelbevanOffline(requestedTenantId.Value, version, false);
            return;
        }
        else
        {
            // Reached on a failed login, or when a start without login was requested but no tenant
            // id was given.
            var message = "Login not successful";
            _logger.LogError(message + ": {error}", result?.Error);
            MessageBox.Show(message + Environment.NewLine + result?.Error, LabelWarning, MessageBoxButton.OK, MessageBoxImage.Warning);
        }


    }

    /// <summary>
    /// Both branches use the discovery document's WelbevanHelloUrl as authority and differ only in
    /// scopes and client id. A null tenant looks up the document for Guid.Empty and asks for the
    /// plain "tenant" scope.
    /// </summary>
    internal async Task<LoginParameters> GetLoginParameters(Guid? tenantId, string? userName, string version)
    {
        // Example: "2024.2.5" takes the desktop client with the wider scope set, while "2024.3.0"
        // or a null version takes the launcher client.
        if (CompatibilityHelper.RequiresWelbevanDesktopRefreshToken(version))
        {
            var loginParameters = new LoginParameters()
            {
                ForceLogin = false,
                TenantId = tenantId,
                UserName = userName,
                Authority = (await _discoveryService.GetDiscoveryDocument(tenantId ?? Guid.Empty)).WelbevanHelloUrl,
                Scopes = new List<string>
                {
                    "openid",
                    "profile",
                    "offline_access",
                    tenantId is not null ? AuthenticationHelper.TenantScopeWithTenantId(tenantId.Value) : "tenant",
                    "docs.read",
                    "IdentityProvider.Invoice",
                    "WelbevanCoreService",
                    "launcherservice.backend"
                },
                ClientId = WelbevanDesktopClientId
                
            };
            return loginParameters;
        }
        else
        {
            var loginParameters = new LoginParameters()
            {
                ForceLogin = false,
                TenantId = tenantId,
                UserName = userName,
                Authority = (await _discoveryService.GetDiscoveryDocument(tenantId ?? Guid.Empty)).WelbevanHelloUrl,
                Scopes = new List<string>
                {
                    "openid",
                    "offline_access",
                    tenantId is not null ? AuthenticationHelper.TenantScopeWithTenantId(tenantId.Value) : "tenant",
                    "launcherservice.backend"
                },
                ClientId = LauncherClientId
            
            };
            return loginParameters;
        }
    }

    private async Task<CacheCopyResult> Run(Guid tenant, string version, IProgress<ProgressStatus>? progress, bool openSupportTools, string? arg, CultureInfo culture)
    {
        // Only the client run receives the culture and the argument; the support tool gets just
        // tenant, version and progress.
        var result = openSupportTools
            ? await _cacheCopy.RunSupportTool(tenant, version, progress)
            : await _cacheCopy.RunWelbevan(tenant, version, culture, arg, progress);

        return result;
    }

    /// <summary>
    /// A label missing from the resources becomes an empty string.
    /// </summary>
    public static string LabelCachedWelbevanNotFound => _rm.GetString("LabelCachedWelbevanNotFound") ?? "";

    public static string LabelWarning => _rm.GetString("LabelWarning") ?? "";

    public static string LabelNoCoreServiceForTenant => _rm.GetString("LabelNoCoreServiceForTenant") ?? "";

    /// <summary>
    /// The ResourceManager finds resources by the full name of ProgramStarter in its assembly.
    /// </summary>
    private static readonly ResourceManager _rm = new ResourceManager(typeof(ProgramStarter));
}
