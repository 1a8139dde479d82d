namespace SyncServer.Contracts.Dtos;

/// <summary>
/// Request of IRightsRestClient.AddStreamRoleAsync.
/// </summary>
public class AddStreamRoleRequest
{
    public Guid StreamId { get; set; }

    public Guid UserId { get; set; }
}
