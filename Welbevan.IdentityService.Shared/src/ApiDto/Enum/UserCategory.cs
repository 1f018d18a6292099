namespace Welbevan.IdentityService.Shared.ApiDto.Enum
{
    public enum UserCategory
    {
        None
    }
}
