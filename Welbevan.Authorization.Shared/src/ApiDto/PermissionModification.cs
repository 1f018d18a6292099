using System;
using System.Collections.Generic;

namespace Welbevan.Authorization.Shared.ApiDto
{
    /// <summary>
    /// Sets of role identifiers, so a role named twice in one list counts once.
    /// </summary>
    public class PermissionModification
    {
        public Guid UserId { get; set; }
        public HashSet<string> RolesRemove { get; set; }
        public HashSet<string> RolesAssigned { get; set; }
    }
}
