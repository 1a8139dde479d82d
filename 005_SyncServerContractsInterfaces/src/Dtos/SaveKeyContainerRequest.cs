namespace SyncServer.Contracts.Dtos;

/// <summary>
/// Request of IRightsRestClient.SaveKeyContainer.
/// </summary>
public class SaveKeyContainerRequest
{
}
