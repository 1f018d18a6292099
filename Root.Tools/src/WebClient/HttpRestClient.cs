using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;

namespace Root.Tools.WebClient
{
    /// <summary>
    /// JSON REST calls relative to one base URL; a response that is not a success status throws.
    /// </summary>
    public class HttpRestClient
    {
        private static readonly JsonSerializerOptions JsonOptions = new JsonSerializerOptions(JsonSerializerDefaults.Web);
        private readonly string _baseUrl;
        private readonly HttpClient _httpClient;

        public HttpRestClient(string baseUrl, HttpClient httpClient)
        {
            _baseUrl = baseUrl;
            _httpClient = httpClient;
        }

        public async Task<T> Get<T>(string path, RequestOptions? requestOptions = null, CancellationToken cancellationToken = default)
        {
            using var response = await _httpClient.GetAsync(GetUrl(path), cancellationToken);
            return await ReadResult<T>(response, cancellationToken);
        }

        public async Task Post<TBody>(string path, TBody body, RequestOptions? requestOptions = null, CancellationToken cancellationToken = default)
        {
            using var response = await _httpClient.PostAsJsonAsync(GetUrl(path), body, JsonOptions, cancellationToken);
            response.EnsureSuccessStatusCode();
        }

        public async Task<TResult> Post<TBody, TResult>(string path, TBody body, RequestOptions? requestOptions = null, CancellationToken cancellationToken = default)
        {
            using var response = await _httpClient.PostAsJsonAsync(GetUrl(path), body, JsonOptions, cancellationToken);
            return await ReadResult<TResult>(response, cancellationToken);
        }

        public async Task Put<TBody>(string path, TBody body, RequestOptions? requestOptions = null, CancellationToken cancellationToken = default)
        {
            using var response = await _httpClient.PutAsJsonAsync(GetUrl(path), body, JsonOptions, cancellationToken);
            response.EnsureSuccessStatusCode();
        }

        public async Task Delete(string path, RequestOptions? requestOptions = null, CancellationToken cancellationToken = default)
        {
            using var response = await _httpClient.DeleteAsync(GetUrl(path), cancellationToken);
            response.EnsureSuccessStatusCode();
        }

        /// <summary>
        /// Joins the path under the base URL with exactly one slash, keeping a path of the base URL.
        /// </summary>
        private string GetUrl(string path) => (_baseUrl ?? string.Empty).TrimEnd('/') + "/" + path.TrimStart('/');

        private static async Task<T> ReadResult<T>(HttpResponseMessage response, CancellationToken cancellationToken)
        {
            response.EnsureSuccessStatusCode();
            var content = await response.Content.ReadAsStringAsync(cancellationToken);
            // An empty body gives the type's default, e.g. null for a nullable result.
            return string.IsNullOrEmpty(content) ? default! : JsonSerializer.Deserialize<T>(content, JsonOptions)!;
        }
    }
}
