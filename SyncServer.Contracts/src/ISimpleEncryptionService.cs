/*
 * Encrypts and decrypts strings, each call taking the data and a key string.
 */
namespace SyncServer.Contracts.Interfaces
{
    public interface ISimpleEncryptionService
    {
        string Decrypt(string data, string key);
        string Encrypt(string data, string key);
    }
}
