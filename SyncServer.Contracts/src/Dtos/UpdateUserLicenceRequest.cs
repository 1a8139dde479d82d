namespace SyncServer.Contracts.Dtos;

/// <summary>
/// Request of IRightsRestClient.UpdateUserLicenceAsync.
/// </summary>
public class UpdateUserLicenceRequest
{
    public Guid UserId { get; set; }

    public string Licence { get; set; }
}
