namespace SyncServer.Contracts.Dtos;

/// <summary>
/// Request of IModelRestClient.GetUpdatesAsync.
/// </summary>
public class GetModelsRequest
{
}
