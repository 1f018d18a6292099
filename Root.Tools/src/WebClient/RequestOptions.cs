namespace Root.Tools.WebClient
{
    /// <summary>
    /// Per-request options that callers hand through to <see cref="HttpRestClient"/>.
    /// </summary>
    public class RequestOptions
    {
    }
}
