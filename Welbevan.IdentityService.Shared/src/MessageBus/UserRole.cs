/*
 * Assigns an optional role string to a user with no organisation or tenant, under its own Guid
 * key.
 */
using System;

namespace Welbevan.IdentityService.Shared.MessageBus
{
    public class UserRole
    {
        public Guid UserRoleId  { get; set; }
        public Guid UserId { get; set; }
        public string? Role { get; set; }
    }
}
