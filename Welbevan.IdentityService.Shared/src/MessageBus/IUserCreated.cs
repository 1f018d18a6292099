namespace Welbevan.IdentityService.Shared.MessageBus
{
    /// <summary>
    /// Message contract of <see cref="UserCreated"/>.
    /// </summary>
    public interface IUserCreated
    {
        User UserNew { get; set; }
    }
}
