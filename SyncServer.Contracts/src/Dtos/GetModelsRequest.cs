namespace SyncServer.Contracts.Dtos;

/// <summary>
/// Request of IModelRestClient.GetUpdatesAsync.
/// </summary>
public class GetModelsRequest
{
    /// <summary>
    /// The last server index applied per model id; models not named are sent from the start.
    /// </summary>
    public Dictionary<Guid, long> LastServerIndexes { get; set; } = [];
}
