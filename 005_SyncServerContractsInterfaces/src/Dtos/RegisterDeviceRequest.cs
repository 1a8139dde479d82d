namespace SyncServer.Contracts.Dtos;

/// <summary>
/// Request of IRightsRestClient.RegisterDeviceAsync.
/// </summary>
public class RegisterDeviceRequest
{
}
