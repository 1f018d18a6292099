using System.Collections.Generic;
namespace Welbevan.Authorization.Shared.ApiDto
{
    /// <summary>
    /// Holds one Permission entry per user returned by a list request.
    /// </summary>
    public class PermissionListResponse
    {
        public List<Permission> Permissions { get; set; }
    }
}
