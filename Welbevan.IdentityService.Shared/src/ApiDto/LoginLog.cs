namespace Welbevan.IdentityService.Shared.ApiDto
{
    public class LoginLog
    {
    }
}
