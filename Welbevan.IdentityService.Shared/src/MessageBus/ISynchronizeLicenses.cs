namespace Welbevan.IdentityService.Shared.MessageBus
{
    /// <summary>
    /// Message contract of <see cref="SynchronizeLicenses"/>.
    /// </summary>
    public interface ISynchronizeLicenses
    {
    }
}
