namespace SyncServer.Contracts.Rest;

/// <summary>
/// Base of the sync server clients: the server's address and the request timeout, shared by all
/// clients.
/// </summary>
public abstract class RestClientBase
{
    public static string BaseUrl { get; set; } = string.Empty;

    public static int RequestTimeoutInSeconds { get; set; } = 20;

    protected static HttpClient CreateHttpClient()
        => new() { BaseAddress = new Uri(BaseUrl), Timeout = TimeSpan.FromSeconds(RequestTimeoutInSeconds) };
}
