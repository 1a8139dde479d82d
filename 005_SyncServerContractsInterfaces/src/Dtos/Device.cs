namespace SyncServer.Contracts.Dtos;

/// <summary>
/// A device registered for a user (IRightsRestClient.GetDevicesAsync).
/// </summary>
public class Device
{
}
