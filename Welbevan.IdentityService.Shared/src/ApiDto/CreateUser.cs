namespace Welbevan.IdentityService.Shared.ApiDto
{
    public class CreateUser
    {
    }
}
