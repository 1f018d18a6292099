namespace Welbevan.IdentityService.Shared.MessageBus
{
    /// <summary>
    /// Message contract of <see cref="UserUpdated"/>.
    /// </summary>
    public interface IUserUpdated
    {
        User UserOld { get; set; }
        User UserNew { get; set; }
    }
}
