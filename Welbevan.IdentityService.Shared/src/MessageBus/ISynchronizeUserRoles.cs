namespace Welbevan.IdentityService.Shared.MessageBus
{
    /// <summary>
    /// Message contract of <see cref="SynchronizeUserRoles"/>.
    /// </summary>
    public interface ISynchronizeUserRoles
    {
    }
}
