namespace SyncServer.Contracts.Dtos;

/// <summary>
/// Request of IModelRestClient.UpdateModelsAsync.
/// </summary>
public class UpdateModelsRequest
{
    public List<UpdateEvent> Events { get; set; } = [];
}
