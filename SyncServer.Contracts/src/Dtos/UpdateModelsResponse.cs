namespace SyncServer.Contracts.Dtos;

/// <summary>
/// Answer of IModelRestClient.UpdateModelsAsync.
/// </summary>
public class UpdateModelsResponse
{
    /// <summary>
    /// The server index each pushed event got, by event id.
    /// </summary>
    public Dictionary<Guid, long> ServerIndexes { get; set; } = [];
}
