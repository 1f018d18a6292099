namespace BrataNor.Model;

/// <summary>
/// The core service's answer to service/info.
/// </summary>
public class ServiceInformation
{
    public string? Version { get; set; }
}
