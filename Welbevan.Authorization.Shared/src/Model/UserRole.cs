using System;

namespace Welbevan.Authorization.Shared.Model
{
    /// <summary>
    /// One stored role held by a user without tenant or organisation scope.
    /// </summary>
    public class UserRole
    {
        public Guid UserRoleId { get; set; }
        public Guid UserId { get; set; }
        public string Role { get; set; }
    }
}
