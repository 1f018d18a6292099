// Stand-in for the maker's OIDC sign-in library: scope names.
using System;

namespace Welbevan.OidcLogin.Wpf
{
    public static class AuthenticationHelper
    {
        /// <summary>
        /// The scope that asks for access to one tenant.
        /// </summary>
        public static string TenantScopeWithTenantId(Guid tenantId) => $"tenant:{tenantId}";
    }
}
