// Stand-in for the maker's OIDC sign-in library: the result of a sign-in.
using System;
using System.Collections.Generic;
using System.Globalization;
using IdentityModel.OidcClient;

namespace Welbevan.OidcLogin.Wpf.Dto
{
    public class RootLoginResult
    {
        public bool IsSuccessful { get; set; }
        /// <summary>
        /// Set when the authority can't be reached and the caller allowed a start from the cache.
        /// </summary>
        public bool HasRequestedStartWithoutLogin { get; set; }
        public string? Error { get; set; }
        public List<Guid> TenantAccessIds { get; set; } = new List<Guid>();
        public Guid SystemUserId { get; set; }
        public CultureInfo UserUiCulture { get; set; } = CultureInfo.CurrentUICulture;
        public string? AccessToken { get; set; }
        public string? RefreshToken { get; set; }
        public string? IdToken { get; set; }
        public OidcClient? OidcClient { get; set; }
        public RefreshTokenDelegatingHandler? RefreshTokenHandler { get; set; }
    }
}
