using System;
using Welbevan.IdentityService.Shared.ApiDto.Enum;

namespace Welbevan.IdentityService.Shared.ApiDto
{
    public class UserTenantAccessesInfo
    {
        public Guid TenantId { get; set; }
        public string? Name { get; set; }
        public ThemeColor Color { get; set; }
    }
}
