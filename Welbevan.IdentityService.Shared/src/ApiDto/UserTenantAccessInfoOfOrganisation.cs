using System.Collections.Generic;

namespace Welbevan.IdentityService.Shared.ApiDto
{
    public class UserTenantAccessInfoOfOrganisation
    {
        public List<UserTenantAccessesInfo> UserTenantAccessesInfos { get; set; } = new List<UserTenantAccessesInfo>();
    }
}
