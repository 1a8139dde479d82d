namespace SyncServer.Contracts.Dtos;

/// <summary>
/// Answer of IModelRestClient.UpdateModelsAsync.
/// </summary>
public class UpdateModelsResponse
{
}
