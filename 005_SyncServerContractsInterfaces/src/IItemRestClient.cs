namespace SyncServer.Contracts.Interfaces;

/// <summary>
/// Client for the sync server's item endpoints, used by the item synchronisation.
/// </summary>
public interface IItemRestClient
{
}
