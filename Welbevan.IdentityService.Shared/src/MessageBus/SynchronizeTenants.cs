using System;
using System.Collections.Generic;

namespace Welbevan.IdentityService.Shared.MessageBus
{
    /// <summary>
    /// Starts a tenant synchronisation; the id correlates updates and the response.
    /// </summary>
    public class SynchronizeTenants : ISynchronizeTenants
    {
        public string SynchronisationId { get; set; } = string.Empty;
        /// <summary>
        /// If TenantIds is not empty, only synchronize the specified tenants and delete all other from identity service. Else synchronize all tenants
        /// </summary>
        public List<Guid> TenantIds { get; set; } = new List<Guid>();
    }
}
