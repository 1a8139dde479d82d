namespace SyncServer.Contracts.Dtos;

/// <summary>
/// Request of IRightsRestClient.AddModelRoleAsync.
/// </summary>
public class AddModelRoleRequest
{
}
