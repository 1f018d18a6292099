using Welbevan.IdentityService.Shared.ApiDto.Enum;

namespace BrataNor.Model;

/// <summary>
/// A row of the main window's tenant list.
/// </summary>
public class TenantItem
{
    public Guid TenantId { get; set; }
    public string Name { get; set; } = string.Empty;
    public ThemeColor Color { get; set; }
}
