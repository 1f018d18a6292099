using System;
using Welbevan.IdentityService.Shared.ApiDto.Enum;

namespace Welbevan.IdentityService.Shared.MessageBus
{
    /// <summary>
    /// Represents version of Tenant from MandantenVerwaltung that should be identical to Tenant in <see cref="Welbevan.IdentityService"/>. Update this if Tenant is changed
    /// </summary>
    public class Tenant
    {
        /// <summary>
        /// Snapshot of a tenant's fields as sent in tenant messages.
        /// </summary>
        public Guid TenantId { get; set; }
        public string? Name { get; set; }
        public TenantType Type { get; set; }
        public Guid OrganisationId { get; set; }
        public DateTimeOffset ValidThru { get; set; }
    }
}
