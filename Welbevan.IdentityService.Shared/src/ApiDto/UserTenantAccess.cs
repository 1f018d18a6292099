namespace Welbevan.IdentityService.Shared.ApiDto
{
    /// <summary>
    /// The service's UserTenantAccess, with the properties of the message bus <see cref="MessageBus.UserTenantAccess"/>.
    /// </summary>
    public class UserTenantAccess : MessageBus.UserTenantAccess
    {
    }
}
