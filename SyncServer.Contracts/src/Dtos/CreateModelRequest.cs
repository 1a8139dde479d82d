namespace SyncServer.Contracts.Dtos;

/// <summary>
/// Request of IRightsRestClient.CreateModelAsync.
/// </summary>
public class CreateModelRequest
{
    public Guid ModelId { get; set; }

    public Guid StreamId { get; set; }

    public string ModelType { get; set; }
}
