using System.Text.Json;
using SyncServer.Contracts.Interfaces;

namespace SyncServer.Contracts.Rest;

public class ItemRestClient : RestClientBase, IItemRestClient
{
    public async Task<string> GetItemAsync(string itemType, Guid itemId)
        => (await SendAsync<JsonElement>(HttpMethod.Get, $"items/{itemType}/{itemId}")).GetRawText();
}
