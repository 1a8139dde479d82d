namespace SyncServer.Contracts.Dtos;

/// <summary>
/// Request of IRightsRestClient.UpdateUserLicenceAsync.
/// </summary>
public class UpdateUserLicenceRequest
{
}
