namespace Welbevan.LauncherService.Client.Dto
{
    public class VersionDto
    {
        /// <summary>
        /// Same numeric parts as WelbevanVersion, without the version string.
        /// </summary>
        public int YearVersionNumber { get; set; }

        public int ReleaseVersionNumber { get; set; }

        public int PatchVersionNumber { get; set; }

        public int AddionalPrereleaseVersionNumber { get; set; }
    }
}
