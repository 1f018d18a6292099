namespace Welbevan.IdentityService.Shared.ApiDto
{
    /// <summary>
    /// The service's User, with the properties of the message bus <see cref="MessageBus.User"/>.
    /// </summary>
    public class User : MessageBus.User
    {
    }
}
