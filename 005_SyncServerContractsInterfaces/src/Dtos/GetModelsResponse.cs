namespace SyncServer.Contracts.Dtos;

/// <summary>
/// Answer of IModelRestClient.GetUpdatesAsync.
/// </summary>
public class GetModelsResponse
{
}
