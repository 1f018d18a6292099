namespace Welbevan.IdentityService.Shared.MessageBus
{
    /// <summary>
    /// Message contract of <see cref="UserRoleDeleted"/>.
    /// </summary>
    public interface IUserRoleDeleted
    {
        UserRole UserRoleOld { get; set; }
    }
}
