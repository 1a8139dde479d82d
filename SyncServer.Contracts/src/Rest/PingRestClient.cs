using SyncServer.Contracts.Interfaces;

namespace SyncServer.Contracts.Rest;

public class PingRestClient : RestClientBase, IPingRestClient
{
    /// <summary>
    /// Throws when the server cannot be reached or does not answer with success.
    /// </summary>
    public async Task PingAsync()
    {
        using var httpClient = CreateHttpClient();
        using var response = await httpClient.GetAsync("ping");
        response.EnsureSuccessStatusCode();
    }
}
