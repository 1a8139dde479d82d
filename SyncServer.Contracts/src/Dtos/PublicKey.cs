namespace SyncServer.Contracts.Dtos;

/// <summary>
/// A public key that change data of a stream or model is encrypted for (IRightsRestClient).
/// </summary>
public class PublicKey
{
    public Guid Id { get; set; }

    public Guid UserId { get; set; }

    public string Key { get; set; }
}
