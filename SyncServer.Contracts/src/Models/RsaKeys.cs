namespace SyncServer.Contracts.Models;

/// <summary>
/// A key pair made by IRsaEncryptionService.GenerateRsaKeys; both keys are passed as strings.
/// </summary>
public class RsaKeys
{
    public string PublicKey { get; set; }

    public string PrivateKey { get; set; }
}
