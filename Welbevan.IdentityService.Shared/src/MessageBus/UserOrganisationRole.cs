/*
 * Links one user to one organisation with an optional role string, keyed by its own Guid.
 */
using System;

namespace Welbevan.IdentityService.Shared.MessageBus
{
    public class UserOrganisationRole
    {
        public Guid UserOrganisationRoleId { get; set; }
        public Guid UserId { get; set; }
        public Guid OrganisationId { get; set; }
        public string? Role { get; set; }
    }
}
