namespace Welbevan.IdentityService.Shared.ApiDto
{
    /// <summary>
    /// The service's Tenant, with the properties of the message bus <see cref="MessageBus.Tenant"/>.
    /// </summary>
    public class Tenant : MessageBus.Tenant
    {
    }
}
