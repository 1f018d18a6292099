namespace Welbevan.IdentityService.Shared.MessageBus
{
    /// <summary>
    /// Message contract of <see cref="SynchronizeUsers"/>.
    /// </summary>
    public interface ISynchronizeUsers
    {
    }
}
