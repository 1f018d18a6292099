/*
 * Holds the current login result and creates HttpClients that carry its credentials, either
 * through the result's refresh-token handler or through a fixed bearer header.
 */
using Welbevan.OidcLogin.Wpf.Dto;
using System.Net.Http;
using System.Net.Http.Headers;

namespace BrataNor.Logic;

public class LoginManager
{
    public RootLoginResult? LoginResult { get; set; } = null;

    public HttpClient GetAuthorizedHttpClient()
    {
        // Calling this before a login result is stored throws.
        if (LoginResult is null)
        {
            throw new ArgumentNullException(nameof(LoginResult));
        }

        if (LoginResult?.RefreshTokenHandler == null)
        {
            var httpClient = new HttpClient();
            var token = LoginResult?.AccessToken;

            // With no handler and no access token, the client is returned without an authorization
            // header.
            if (!string.IsNullOrEmpty(token))
            {
                httpClient.DefaultRequestHeaders.Authorization =
                    new AuthenticationHeaderValue("Bearer", token);
            }


            return httpClient;
        }

        // When a handler is present it is used instead of the access token.
        return new HttpClient(LoginResult.RefreshTokenHandler);
    }
}
