namespace SyncServer.Contracts.Dtos;

/// <summary>
/// Request of IRightsRestClient.SaveKeyContainer.
/// </summary>
public class SaveKeyContainerRequest
{
    public string RegistrationToken { get; set; }

    public string KeyContainer { get; set; }
}
