/*
 * Builds tenant routes, e.g. a tenant's detail route is "TenantUrl/Details/" followed by its Guid.
 */
using System;

namespace Welbevan.DiscoveryService.Shared
{
  
    public static class Constants
    {
        public const string TenantViewRoute = "TenantUrl";
        
        public static string GetTenantDetailRoute(Guid tenantId) => TenantViewRoute + $"/Details/{tenantId}";
    }
  
}
