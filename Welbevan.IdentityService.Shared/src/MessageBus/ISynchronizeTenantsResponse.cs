using System;
using System.Collections.Generic;

namespace Welbevan.IdentityService.Shared.MessageBus
{
    /// <summary>
    /// Message contract of <see cref="SynchronizeTenantsResponse"/>.
    /// </summary>
    public interface ISynchronizeTenantsResponse
    {
        string SynchronisationId { get; set; }
        List<Guid> TenantIdToDelete { get; set; }
    }
}
