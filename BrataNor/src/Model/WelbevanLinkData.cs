namespace BrataNor.Model;

/// <summary>
/// A welbevan: link: its tenant, by id or by folder name, and the whole link as argument.
/// </summary>
public class WelbevanLinkData
{
    public Guid? TenantId { get; set; }
    public string? TenantFolderName { get; set; }
    public string? Arg { get; set; }
}
