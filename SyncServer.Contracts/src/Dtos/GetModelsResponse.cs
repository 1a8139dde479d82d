namespace SyncServer.Contracts.Dtos;

/// <summary>
/// Answer of IModelRestClient.GetUpdatesAsync.
/// </summary>
public class GetModelsResponse
{
    /// <summary>
    /// The newer updates of every model the user has a role on, in server order.
    /// </summary>
    public List<UpdateEvent> Events { get; set; } = [];
}
