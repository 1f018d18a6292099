namespace Welbevan.IdentityService.Shared.ApiDto.Enum
{
    public enum TenantType
    {
        None
    }
}
