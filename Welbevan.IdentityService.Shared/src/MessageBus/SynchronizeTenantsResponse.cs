using System;
using System.Collections.Generic;

namespace Welbevan.IdentityService.Shared.MessageBus
{
    /// <summary>
    /// Answer to a tenant synchronisation, sharing its SynchronisationId.
    /// </summary>
    public class SynchronizeTenantsResponse : ISynchronizeTenantsResponse
    {
        public string SynchronisationId { get; set; } = string.Empty;

        /// <summary>
        /// Id of tenants which should be deleted on synchronization
        /// </summary>
        public List<Guid> TenantIdToDelete { get; set; } = new List<Guid>();
    }
}
