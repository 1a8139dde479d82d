namespace SyncServer.Contracts.Dtos;

/// <summary>
/// A public key that change data of a stream or model is encrypted for (IRightsRestClient).
/// </summary>
public class PublicKey
{
}
