namespace Welbevan.IdentityService.Shared.ApiDto
{
    public class TenantUserInformation
    {
    }
}
