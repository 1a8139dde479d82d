namespace TalviRex.Helpers.Interfaces;

/// <summary>
/// Password-based encryption of short texts; only the same password decrypts.
/// </summary>
public interface ISimpleEncryptionV2Service
{
    string Encrypt(string data, string password);

    /// <summary>
    /// Throws when the password is not the one the text was encrypted with.
    /// </summary>
    string Decrypt(string data, string password);
}
