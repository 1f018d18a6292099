/*
 * Describes one package of a version: its kind, prerelease flag, last modified time and optional
 * content length. None is the first member, so it is the value Type holds when nothing sets it.
 */
using System;

namespace Welbevan.LauncherService.Client.Dto
{
    public enum WelbevanVersionPackageType
	{
		None,
		Client,
		FullVersion
    }

	public class WelbevanVersionPackage
	{
		public string? Version { get; set; }

		public WelbevanVersionPackageType Type { get; set; }
		
		public bool IsPrerelease { get; set; }

		public DateTimeOffset LastModified { get; set; }

		public int? ContentLength { get; set; }
	}
}
