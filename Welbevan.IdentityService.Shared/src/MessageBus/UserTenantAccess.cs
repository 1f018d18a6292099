/*
 * Links one user to one tenant by Guid ids; unlike the tenant's ValidThru, AccessExpireDateTime is
 * nullable.
 */
using System;

namespace Welbevan.IdentityService.Shared.MessageBus
{
    public class UserTenantAccess
    {
        public Guid UserTenantAccessId { get; set; }
        public Guid TenantId { get; set; }
        public Guid UserId { get; set; }
        public DateTimeOffset? AccessExpireDateTime { get; set; }
    }
}
