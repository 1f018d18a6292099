using System;
using System.Collections.Generic;
namespace Welbevan.Authorization.Shared.ApiDto
{
    /// <summary>
    /// Roles of one user, split by scope; a tenant or organisation id is null when that scope was
    /// not requested.
    /// </summary>
    public class Permission
    {
        public Guid UserId { get; set; }
        public Guid? TenantId { get; set; }
        public Guid? OrganisationId { get; set; }
        public List<string> UserRoles { get; set; }
        public List<string> OrganisationRoles { get; set; }
        public List<string> TenantRoles { get; set; }
    }
}
