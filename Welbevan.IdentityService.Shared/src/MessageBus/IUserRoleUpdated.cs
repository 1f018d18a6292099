namespace Welbevan.IdentityService.Shared.MessageBus
{
    /// <summary>
    /// Message contract of <see cref="UserRoleUpdated"/>.
    /// </summary>
    public interface IUserRoleUpdated
    {
        UserRole UserRoleOld { get; set; }
        UserRole UserRoleNew { get; set; }
    }
}
