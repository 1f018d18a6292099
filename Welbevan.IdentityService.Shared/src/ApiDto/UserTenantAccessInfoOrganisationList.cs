using System.Collections.Generic;

namespace Welbevan.IdentityService.Shared.ApiDto
{
    /// <summary>
    /// The tenants a user may access, grouped by organisation.
    /// </summary>
    public class UserTenantAccessInfoOrganisationList
    {
        public List<UserTenantAccessInfoOfOrganisation> UserTenantAccessInfoOfOrganisations { get; set; } = new List<UserTenantAccessInfoOfOrganisation>();
    }
}
