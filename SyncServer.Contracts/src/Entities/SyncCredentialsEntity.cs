using Common.Interfaces;

namespace SyncServer.Contracts.Entities;

/// <summary>
/// The device's credentials at the sync server: its user, device, registration token and RSA key
/// pair. Stored in the V1 database (table SyncCredentials).
/// </summary>
public class SyncCredentialsEntity : IEntityBase
{
    public Guid Id { get; set; }

    public Guid UserId { get; set; }

    public Guid DeviceId { get; set; }

    public string RegistrationToken { get; set; }

    public Guid PublicKeyId { get; set; }

    public string PublicRsaKey { get; set; }

    public string PrivateRsaKey { get; set; }
}
