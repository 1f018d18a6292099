/*
 * Links a version's numeric parts to client and full package download links, all nullable.
 */
namespace Welbevan.LauncherService.Client.Dto
{
    public class VersionLinkDto
    {
        public VersionDto? Version { get; set; }

        public string? ClientPackageLink { get; set; }

        public string? FullPackageLink { get; set; }
    }
}
