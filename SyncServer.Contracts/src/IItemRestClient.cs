namespace SyncServer.Contracts.Interfaces;

/// <summary>
/// Client for the sync server's item endpoints, used by the item synchronisation.
/// </summary>
public interface IItemRestClient
{
    /// <summary>
    /// The item of that type (its type name) and id as JSON.
    /// </summary>
    Task<string> GetItemAsync(string itemType, Guid itemId);
}
