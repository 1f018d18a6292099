using BrataNor.Model.Enum;
using Welbevan.LauncherService.Client.Dto;

namespace BrataNor.Model;

/// <summary>
/// A row of the main window's version list: the version and its status against the tenant's version.
/// </summary>
public class VersionItem
{
    public WelbevanVersion Version { get; set; } = new();
    public VersionStatus Status { get; set; }
}
