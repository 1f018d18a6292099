/*
 * Describes one version by its four numeric parts, an optional version string, a prerelease flag
 * and an optional list of available package strings; GetWelbevanVersionVersions returns a list of
 * these.
 */
using System.Collections.Generic;

namespace Welbevan.LauncherService.Client.Dto
{
    public class WelbevanVersion
    {
        public int YearVersionNumber { get; set; }

        public int ReleaseVersionNumber { get; set; }

        public int PatchVersionNumber { get; set; }

        public int AddionalPrereleaseVersionNumber { get; set; }

        public string? Version { get; set; }
        
        public bool IsPrerelease { get; set; }
        
        public List<string>? AvailablePackages { get; set; }
    }
}
