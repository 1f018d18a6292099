namespace BrataNor.Model;

/// <summary>
/// Outcome of a cache copy run; a warning is shown to the user but does not stop the start.
/// </summary>
public class CacheCopyResult
{
    public string? Warning { get; set; }
}
