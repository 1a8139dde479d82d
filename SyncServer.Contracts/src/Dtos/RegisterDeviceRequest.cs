namespace SyncServer.Contracts.Dtos;

/// <summary>
/// Request of IRightsRestClient.RegisterDeviceAsync.
/// </summary>
public class RegisterDeviceRequest
{
    public string RegistrationToken { get; set; }

    /// <summary>
    /// The client chooses DeviceId. The string properties stay null unless they are set.
    /// </summary>
    public Guid DeviceId { get; set; }

    public string Name { get; set; }

    public string Info { get; set; }
}
