namespace SyncServer.Contracts.Dtos;

/// <summary>
/// Request of IRightsRestClient.RegisterUserAsync.
/// </summary>
public class RegisterUserRequest
{
}
