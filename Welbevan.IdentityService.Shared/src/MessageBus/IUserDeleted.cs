namespace Welbevan.IdentityService.Shared.MessageBus
{
    /// <summary>
    /// Message contract of <see cref="UserDeleted"/>.
    /// </summary>
    public interface IUserDeleted
    {
        User UserOld { get; set; }
    }
}
