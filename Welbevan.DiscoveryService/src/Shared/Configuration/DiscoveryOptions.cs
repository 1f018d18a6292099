using System;

namespace Welbevan.DiscoveryService.Shared.Configuration
{
    public class DiscoveryOptions
    {
        public string DiscoveryServiceUrl { get; set; }

        /// <summary>
        /// Time in seconds how long the cached document may be used before renewing from backend service.
        /// </summary>
        public int RefreshIntervalSeconds { get; set; } = 4 * 3600;
        /// <summary>
        /// Optional; null means no tenant is given.
        /// </summary>
        public Guid? TenantId { get; set; }
    }
}
