/*
 * Has no properties, so an instance carries nothing beyond its type.
 */
namespace Welbevan.IdentityService.Shared.MessageBus
{
    public class SynchronizeUserTenantAccesses : ISynchronizeUserTenantAccesses
    {
    }
}
