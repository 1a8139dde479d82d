namespace SyncServer.Contracts.Dtos;

/// <summary>
/// Request of IRightsRestClient.CreateStreamAsync.
/// </summary>
public class CreateStreamRequest
{
    public Guid StreamId { get; set; }
}
