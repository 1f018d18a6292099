/*
 * Reports whether a version string starts with "2024.2.", treating null as false.
 */
using System;

namespace BrataNor.Logic;

public class CompatibilityHelper
{
    [Obsolete("Remove with welbevan 2026.2")]
    public static bool RequiresWelbevanDesktopRefreshToken(string version)
    {
        return version?.StartsWith("2024.2.") ?? false;
    }
}
