namespace SyncServer.Contracts.Dtos;

/// <summary>
/// Request of IRightsRestClient.AddModelRoleAsync.
/// </summary>
public class AddModelRoleRequest
{
    public Guid ModelId { get; set; }

    public Guid UserId { get; set; }
}
