namespace SyncServer.Contracts.Dtos;

/// <summary>
/// Request of IRightsRestClient.RegisterUserAsync.
/// </summary>
public class RegisterUserRequest
{
    public Guid UserId { get; set; }

    public string PublicKey { get; set; }
}
