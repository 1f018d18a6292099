using System;
using System.Collections.Generic;

namespace Welbevan.Authorization.Shared.ApiDto
{
    /// <summary>
    /// Batch of per-user role changes, all applied within one organisation.
    /// </summary>
    public class OrganisationRoleUpdate
    {
        public Guid OrganisationId { get; set; }
        public List<PermissionModification> Modifications { get; set; }
    }
}
