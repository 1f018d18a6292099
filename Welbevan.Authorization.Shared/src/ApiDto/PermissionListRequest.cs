using System;
using System.Collections.Generic;

namespace Welbevan.Authorization.Shared.ApiDto
{
    /// <summary>
    /// Asks for permissions of several users at once, optionally narrowed to a tenant or
    /// organisation.
    /// </summary>
    public class PermissionListRequest
    {
        public List<Guid> UserIds { get; set; }
        public Guid? TenantId { get; set; }
        public Guid? OrganisationId { get; set; }
    }
}
