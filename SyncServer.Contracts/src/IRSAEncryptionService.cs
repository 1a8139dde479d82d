/*
 * Contract for RSA encryption and decryption of strings with string-form keys, plus key pair
 * generation.
 */
using System.Security.Cryptography;
using SyncServer.Contracts.Models;

namespace SyncServer.Contracts.Interfaces
{
    public interface IRsaEncryptionService
    {
        string DecryptRsa(string change, string privateKey);
        string EncryptRsa(string data, string publicKey);
        RsaKeys GenerateRsaKeys();
    }
}
