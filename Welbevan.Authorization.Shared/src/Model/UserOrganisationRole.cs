using System;

namespace Welbevan.Authorization.Shared.Model
{
    /// <summary>
    /// One stored role held by a user within a single organisation.
    /// </summary>
    public class UserOrganisationRole
    {
        public Guid UserOrganisationRoleId { get; set; }
        public Guid UserId { get; set; }
        public Guid OrganisationId { get; set; }
        public string Role { get; set; }
    }
}
