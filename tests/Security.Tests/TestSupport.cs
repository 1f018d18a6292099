using System.Net;
using System.Runtime.CompilerServices;
using System.Text;
using Root.Tools.WebClient;
using Welbevan.DiscoveryService.Client.Interface;
using Welbevan.LauncherService.Client.Interface;

namespace Security.Tests;

internal static class TestHome
{
    public static string Path { get; private set; } = "";

    /// <summary>
    /// Points HOME at a temporary profile for the whole test run, so no test writes into the real home.
    /// </summary>
    [ModuleInitializer]
    internal static void Init()
    {
        Path = Directory.CreateTempSubdirectory("security-tests-home").FullName;
        foreach (var dir in new[] { ".local/share", ".config", "Desktop" })
            Directory.CreateDirectory(System.IO.Path.Combine(Path, dir));
        Environment.SetEnvironmentVariable("HOME", Path);
        foreach (var name in new[] { "XDG_DATA_HOME", "XDG_CONFIG_HOME", "XDG_DESKTOP_DIR" })
            Environment.SetEnvironmentVariable(name, null);
    }
}

/// <summary>
/// Records each request and answers it with the given JSON.
/// </summary>
internal class RecordingHandler(string json = "null", HttpStatusCode status = HttpStatusCode.OK) : HttpMessageHandler
{
    public List<(HttpMethod Method, string Url, string? Body)> Requests { get; } = new();

    protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
    {
        var body = request.Content is null ? null : await request.Content.ReadAsStringAsync(cancellationToken);
        Requests.Add((request.Method, request.RequestUri!.AbsoluteUri, body));
        return new HttpResponseMessage(status) { Content = new StringContent(json, Encoding.UTF8, "application/json") };
    }

    public string LastUrl => Requests[^1].Url;
}

/// <summary>
/// The REST client source that callers of the client libraries supply.
/// </summary>
internal class TestRestClient(HttpMessageHandler handler, string baseUrl = "http://service.test/base")
    : ILauncherServiceHttpRestClient, IDiscoveryServiceHttpRestClient
{
    public Task<HttpRestClient> GetHttpRestClient() => Task.FromResult(new HttpRestClient(baseUrl, new HttpClient(handler)));
}
