/*
 * Carries an ID token and an access token, either of which may be null.
 */
namespace BrataNor.Logic.Dto;
internal class AuthorizationCodeFlowTokens
{
    public string? IdToken { get; set; }
    public string? AccessToken { get; set; }
}
