namespace Welbevan.IdentityService.Shared.ApiDto
{
    /// <summary>
    /// The service's Organisation, with the properties of the message bus <see cref="MessageBus.Organisation"/>.
    /// </summary>
    public class Organisation : MessageBus.Organisation
    {
    }
}
