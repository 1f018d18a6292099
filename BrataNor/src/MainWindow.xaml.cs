using System.Windows;
using System.Windows.Controls;
using BrataNor.Logic;
using BrataNor.Logic.Comparer;
using BrataNor.Model;
using BrataNor.Model.Enum;
using Serilog;
using Welbevan.LauncherService.Client.Dto;
using Welbevan.OidcLogin.Wpf;

namespace BrataNor;

/// <summary>
/// Lists the signed-in user's tenants and the Welbevan versions, and starts the selected pair.
/// </summary>
public partial class MainWindow : Window
{
    private readonly ProgramStarter _programStarter;
    private readonly LoginManager _loginManager;
    private readonly WelbevanInfoService _welbevanInfoService;
    private readonly ProgramLinkBuilder _programLinkBuilder;
    private readonly EnvironmentManager _environmentManager;
    private readonly VersionComparer _versionComparer = new();
    private List<WelbevanVersion> _versions = new();

    public MainWindow(ProgramStarter programStarter, LoginManager loginManager, WelbevanInfoService welbevanInfoService,
        ProgramLinkBuilder programLinkBuilder, EnvironmentManager environmentManager)
    {
        _programStarter = programStarter;
        _loginManager = loginManager;
        _welbevanInfoService = welbevanInfoService;
        _programLinkBuilder = programLinkBuilder;
        _environmentManager = environmentManager;
        InitializeComponent();
    }

    private async void Window_Loaded(object sender, RoutedEventArgs e)
    {
        // The launcher's sign-in, for no tenant and no version.
        var loginParameters = await _programStarter.GetLoginParameters(null, null, null!);
        var result = LoginProvider.StartExternalLogin(loginParameters, false);
        // A failed or absent sign-in closes the window before any tenant is loaded.
        if (result is null || !result.IsSuccessful)
        {
            Close();
            return;
        }
        // Stored before anything can start, since the token lookups in CacheCopy read LoginResult.
        _loginManager.LoginResult = result;

        var tenants = new List<TenantItem>();
        // Name and colour are fetched one after the other for each tenant before the list is
        // shown.
        foreach (var tenantId in result.TenantAccessIds)
        {
            tenants.Add(new TenantItem
            {
                TenantId = tenantId,
                Name = await _welbevanInfoService.GetTenantName(tenantId),
                Color = await _welbevanInfoService.GetTenantColor(tenantId),
            });
        }
        TenantList.ItemsSource = tenants;

        // Newest first.
        _versions = await _welbevanInfoService.GetWelbevanVersions();
        // The arguments are swapped to get descending order.
        _versions.Sort((x, y) => _versionComparer.Compare(y, x));
        // With no tenant selected, every release version shows status None.
        await ShowVersions(null);
    }

    /// <summary>
    /// Each selection change reads that tenant's current version again.
    /// </summary>
    private async void TenantList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        => await ShowVersions(SelectedTenant);

    /// <summary>
    /// Colours each version against the tenant's current version.
    /// </summary>
    private async Task ShowVersions(TenantItem? tenant)
    {
        WelbevanVersion? current = null;
        if (tenant is not null)
        {
            try
            {
                // If reading or parsing fails, current stays null, so the list still shows with
                // status None.
                current = WelbevanInfoService.ParsWelbevanVersion(await _welbevanInfoService.GetVersionFromCoreService(tenant.TenantId));
            }
            catch (Exception ex)
            {
                Log.Warning(ex, "Version of tenant {tenant} not read", tenant.TenantId);
            }
        }

        VersionList.ItemsSource = _versions.Select(version => new VersionItem
        {
            Version = version,
            Status = version.IsPrerelease ? VersionStatus.Prerelease
                : current is null ? VersionStatus.None
                : _versionComparer.Compare(version, current) switch
                {
                    < 0 => VersionStatus.Old,
                    0 => VersionStatus.Current,
                    _ => VersionStatus.New,
                },
        }).ToList();
    }

    private TenantItem? SelectedTenant => TenantList.SelectedItem as TenantItem;

    private string? SelectedVersion => (VersionList.SelectedItem as VersionItem)?.Version.Version;

    private void Start_Click(object sender, RoutedEventArgs e)
    {
        if (SelectedTenant is { } tenant && SelectedVersion is { } version)
            _programStarter.Run(false, tenant.TenantId, version, null, null);
    }

    private void SupportTool_Click(object sender, RoutedEventArgs e)
    {
        if (SelectedTenant is { } tenant && SelectedVersion is { } version)
            _programStarter.Run(true, tenant.TenantId, version, null, null);
    }

    private void Emergency_Click(object sender, RoutedEventArgs e)
    {
        // Emergency start needs only a tenant. No version has to be selected.
        if (SelectedTenant is { } tenant)
            _programStarter.RunEmergency(tenant.TenantId);
    }

    private async void Shortcut_Click(object sender, RoutedEventArgs e)
    {
        if (SelectedTenant is { } tenant && SelectedVersion is { } version)
            await _programLinkBuilder.CreateDeskopInternetShortcut(version, tenant.TenantId, _environmentManager.Environment!, $"{tenant.Name} {version}");
    }
}
