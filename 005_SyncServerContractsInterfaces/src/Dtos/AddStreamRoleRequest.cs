namespace SyncServer.Contracts.Dtos;

/// <summary>
/// Request of IRightsRestClient.AddStreamRoleAsync.
/// </summary>
public class AddStreamRoleRequest
{
}
