using System.Net;
using System.Net.Http.Json;

namespace SyncServer.Contracts.Rest;

/// <summary>
/// Base of the sync server clients: the server's address, the request timeout and the session
/// of the logged-in user, shared by all clients.
/// </summary>
public abstract class RestClientBase
{
    public static string BaseUrl { get; set; } = string.Empty;

    public static int RequestTimeoutInSeconds { get; set; } = 20;

    /// <summary>
    /// The bearer token of the session RightsRestClient.LoginAsync opened; null before.
    /// </summary>
    protected static string? SessionToken { get; set; }

    protected static HttpClient CreateHttpClient()
    {
        var client = new HttpClient { BaseAddress = new Uri(BaseUrl), Timeout = TimeSpan.FromSeconds(RequestTimeoutInSeconds) };
        if (SessionToken != null)
        {
            client.DefaultRequestHeaders.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", SessionToken);
        }
        return client;
    }

    /// <summary>
    /// Sends the request (the body as JSON) and reads the answer as JSON. A missing resource
    /// throws KeyNotFoundException; any other failure an HttpRequestException whose message is
    /// "&lt;status&gt;: &lt;server's text&gt;" (e.g. "Gone: Benutzer … ist deaktiviert!").
    /// </summary>
    protected static async Task<TResult> SendAsync<TResult>(HttpMethod method, string path, object? body = null)
    {
        using var httpClient = CreateHttpClient();
        using var request = new HttpRequestMessage(method, path) { Content = body == null ? null : JsonContent.Create(body, body.GetType()) };
        using var response = await httpClient.SendAsync(request);
        if (response.StatusCode == HttpStatusCode.NotFound)
        {
            throw new KeyNotFoundException($"{path}: {await response.Content.ReadAsStringAsync()}");
        }
        if (response.StatusCode == HttpStatusCode.Unauthorized)
        {
            // The session is gone (e.g. the server restarted): the next sync logs in again.
            SessionToken = null;
        }
        if (!response.IsSuccessStatusCode)
        {
            throw new HttpRequestException($"{response.StatusCode}: {await response.Content.ReadAsStringAsync()}", null, response.StatusCode);
        }
        return (await response.Content.ReadFromJsonAsync<TResult>())!;
    }
}
