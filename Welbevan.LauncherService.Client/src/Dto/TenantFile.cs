/*
 * Names one tenant file together with its download link and relative path.
 */
namespace Welbevan.LauncherService.Client.Dto
{
	public class TenantFile
	{
		public string? FileName { get; set; }

		public string? DownloadLink { get; set; }

		public string? RelativePath { get; set; }
	}
}
