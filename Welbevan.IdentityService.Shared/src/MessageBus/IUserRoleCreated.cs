namespace Welbevan.IdentityService.Shared.MessageBus
{
    /// <summary>
    /// Message contract of <see cref="UserRoleCreated"/>.
    /// </summary>
    public interface IUserRoleCreated
    {
        UserRole UserRoleNew { get; set; }
    }
}
