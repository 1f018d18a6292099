namespace BrataNor.Model;

/// <summary>
/// What the progress screen shows: a status text and a progress in percent, or an indeterminate bar.
/// </summary>
public class ProgressStatus
{
    public string? Status { get; set; }
    public bool IsProgressIndeterminate { get; set; }
    public float Progress { get; set; }
}
