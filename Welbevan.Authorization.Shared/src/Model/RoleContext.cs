namespace Welbevan.Authorization.Shared.Model
{
    /// <summary>
    /// Scope a role applies to; None means user scope.
    /// </summary>
    public enum RoleContext
    {
        None,
        Tenant,
        Organisation
    }
}
