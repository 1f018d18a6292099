// Stand-in for the maker's OIDC sign-in library: what a sign-in asks for.
using System;
using System.Collections.Generic;

namespace Welbevan.OidcLogin.Wpf
{
    public class LoginParameters
    {
        public bool ForceLogin { get; set; }
        public Guid? TenantId { get; set; }
        public string? UserName { get; set; }
        public string? Authority { get; set; }
        public List<string> Scopes { get; set; } = new List<string>();
        public string? ClientId { get; set; }
    }
}
