namespace SyncServer.Contracts.Interfaces;

/// <summary>
/// Symmetric encryption of change data for the sync server, with a random key per change.
/// </summary>
public interface IAesEncryptionService
{
    string GenerateKey();

    string Encrypt(string data, string key);

    string Decrypt(string data, string key);
}
