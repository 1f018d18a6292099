namespace BrataNor.Model.Enum;

/// <summary>
/// Contains all possible types of version status.
/// </summary>
public enum VersionStatus {   
    /// <summary>
    /// The default value of <see cref="VersionStatus"/>.
    /// </summary>
    None = 0,

    /// <summary>
    /// Older version than current version.
    /// </summary>
    Old,

    /// <summary>
    /// Version that is latest replease and not prerelease.
    /// </summary>
    Current,

    /// <summary>
    /// Version that is newer than current version.
    /// </summary>
    New,

    /// <summary>
    /// Version that is a prerelease version.
    /// </summary>
    Prerelease
}
