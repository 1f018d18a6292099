namespace Welbevan.IdentityService.Shared.MessageBus
{
    /// <summary>
    /// Message contract of <see cref="SynchronizeUserTenantAccesses"/>.
    /// </summary>
    public interface ISynchronizeUserTenantAccesses
    {
    }
}
