using System;
using System.Collections.Generic;

namespace Welbevan.IdentityService.Shared.MessageBus
{
    /// <summary>
    /// Message contract of <see cref="SynchronizeTenants"/>.
    /// </summary>
    public interface ISynchronizeTenants
    {
        string SynchronisationId { get; set; }
        List<Guid> TenantIds { get; set; }
    }
}
