namespace SyncServer.Contracts.Dtos;

/// <summary>
/// A device registered for a user (IRightsRestClient.GetDevicesAsync).
/// </summary>
public class Device
{
    public Guid Id { get; set; }

    public Guid UserId { get; set; }

    public string Name { get; set; }

    public string Info { get; set; }
}
