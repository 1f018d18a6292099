namespace BrataNor.Model;

/// <summary>
/// The registry entry of a tenant's Welbevan installation.
/// </summary>
public class WelbevanTenantRegistryKey
{
    public Guid? TenantId { get; set; }
    public string? WorkingDirectory { get; set; }
    public string? ExecutablePath { get; set; }
}
