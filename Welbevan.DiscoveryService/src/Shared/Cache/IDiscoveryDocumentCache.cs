/*
 * Cache contract keyed by discovery service URL and tenant id, which reads back or stores a
 * DiscoveryDocument.
 */
using System;
using Welbevan.DiscoveryService.Shared.Api;
using System.Threading.Tasks;

namespace Welbevan.DiscoveryService.Shared.Cache
{
    public interface IDiscoveryDocumentCache
    {
        Task<DiscoveryDocument> GetCachedDocument(string discoveryServiceUrl, Guid tenantId);
        Task WriteDocumentCache(DiscoveryDocument discoveryDocument, string discoveryServiceUrl, Guid tenantId);
    }
}
