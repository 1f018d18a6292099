namespace Welbevan.IdentityService.Shared.ApiDto
{
    public class Client
    {
    }
}
