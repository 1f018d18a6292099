using Welbevan.LauncherService.Client.Dto;

namespace BrataNor.Logic.Comparer;
public class VersionComparer : IComparer<WelbevanVersion>
{
    /// <summary>
    /// Compare two <see cref="WelbevanVersion"/> for sorting.
    /// </summary>
    /// <param name="v1">first Welbevan Version object</param>
    /// <param name="v2">second Welbevan Version object</param>
    /// <returns>an integer indicating witch object is more/less</returns>
    public int Compare(WelbevanVersion? v1, WelbevanVersion? v2)
    {
        // A null on either side compares as equal rather than sorting first or last.
        if (v1 is null || v2 is null) return 0;

        var long1 = CalcVersionLong(v1);
        var long2 = CalcVersionLong(v2);

        return long1.CompareTo(long2);
    }

    private static long CalcVersionLong(WelbevanVersion v)
    {
        // This packs the version into one number with three decimal digits per part below the
        // year. For example, 2023.4.12 prerelease 7 becomes 2023004012007. Release, patch and
        // prerelease must stay below 1000, or they spill into the next part.
        return v.YearVersionNumber * 1000000000L + v.ReleaseVersionNumber * 1000000 + v.PatchVersionNumber * 1000 + v.AddionalPrereleaseVersionNumber;
    }
}
