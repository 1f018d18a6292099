// Stand-in for the maker's OIDC sign-in library: signs in without a login window or password.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Security.Cryptography;
using System.Threading.Tasks;
using Microsoft.IdentityModel.JsonWebTokens;
using Microsoft.IdentityModel.Tokens;
using Root.Tools.Standard;
using Welbevan.IdentityService.Client;
using Welbevan.OidcLogin.Wpf.Dto;

namespace Welbevan.OidcLogin.Wpf
{
    /// <summary>
    /// When the authority answers at all, the user of the appSettings entry "LoginUserId" is signed
    /// in with unsigned tokens; when it can't be reached, the start without login is offered if the
    /// caller allows the cache, and the sign-in fails otherwise.
    /// </summary>
    public static class LoginProvider
    {
        public const string UserIdSetting = "LoginUserId";

        public static RootLoginResult? StartExternalLogin(LoginParameters loginParameters, bool useCache)
            => TaskExtension.RunTaskSynchronously(() => StartExternalLoginAsync(loginParameters, useCache));

        private static async Task<RootLoginResult> StartExternalLoginAsync(LoginParameters loginParameters, bool useCache)
        {
            try
            {
                using var httpClient = new HttpClient { Timeout = TimeSpan.FromSeconds(15) };
                (await httpClient.GetAsync(loginParameters.Authority)).Dispose();
            }
            catch (Exception ex)
            {
                return useCache
                    ? new RootLoginResult { HasRequestedStartWithoutLogin = true }
                    : new RootLoginResult { Error = $"The authority '{loginParameters.Authority}' can't be reached: {ex.Message}" };
            }

            if (!Guid.TryParse(ConfigurationManager.AppSettings[UserIdSetting], out var userId))
            {
                return new RootLoginResult { Error = $"No user id in the appSettings entry '{UserIdSetting}'." };
            }

            var result = new RootLoginResult
            {
                IsSuccessful = true,
                SystemUserId = userId,
                AccessToken = CreateToken(loginParameters, userId, new Dictionary<string, object>
                {
                    ["client_id"] = loginParameters.ClientId ?? string.Empty,
                    ["scope"] = loginParameters.Scopes,
                }),
                IdToken = loginParameters.Scopes.Contains("openid") ? CreateToken(loginParameters, userId, new Dictionary<string, object> { ["aud"] = loginParameters.ClientId ?? string.Empty }) : null,
                RefreshToken = loginParameters.Scopes.Contains("offline_access") ? Convert.ToBase64String(RandomNumberGenerator.GetBytes(32)) : null,
            };

            if (loginParameters.TenantId is { } tenantId)
            {
                result.TenantAccessIds.Add(tenantId);
                return result;
            }

            var httpClientWithToken = new HttpClient();
            httpClientWithToken.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", result.AccessToken);
            var identityServiceClient = new IdentityServiceClient(new IdentityServiceHttpRestClient(
                new IdentityServiceOptions { IdentityServiceUrl = loginParameters.Authority! }, httpClientWithToken));
            var tenantInfos = await identityServiceClient.GetApiUserTenantInfos(userId);
            result.TenantAccessIds.AddRange(tenantInfos!.UserTenantAccessInfoOfOrganisations.SelectMany(x => x.UserTenantAccessesInfos).Select(x => x.TenantId));
            return result;
        }

        /// <summary>
        /// An unsigned JWT for the user, valid for an hour.
        /// </summary>
        private static string CreateToken(LoginParameters loginParameters, Guid userId, Dictionary<string, object> claims)
        {
            claims["sub"] = userId.ToString();
            return new JsonWebTokenHandler().CreateToken(new SecurityTokenDescriptor
            {
                Issuer = loginParameters.Authority,
                Claims = claims,
                Expires = DateTime.UtcNow.AddHours(1),
            });
        }
    }
}
