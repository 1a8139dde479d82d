using System.Security.Cryptography;
using System.Text;
using Android.Content;
using Microsoft.Maui.Storage;

namespace ElvoRo.Platforms.Android;

/// <summary>
/// The key store of the older secure-storage layout (LegacySecureStorage): values are AES-GCM
/// encrypted, the 12-byte nonce first and the 16-byte tag last. The stand-in device has no Android
/// key store, so the AES key is kept base64-encoded in the preferences file of the alias.
/// </summary>
public class AndroidKeyStore
{
    private const string _keyName = "SecureStorageKey";
    private const int _nonceSize = 12;
    private const int _tagSize = 16;

    private readonly string _alias;

    public AndroidKeyStore(Context context, string keystoreAlias, bool alwaysUseAsymmetricKeyStorage)
    {
        _alias = keystoreAlias;
    }

    /// <summary>
    /// Throws when the data was not encrypted with this store's key.
    /// </summary>
    public string Decrypt(byte[] data)
    {
        var plain = new byte[data.Length - _nonceSize - _tagSize];
        using var aes = new AesGcm(GetKey(), _tagSize);
        aes.Decrypt(data.AsSpan(0, _nonceSize), data.AsSpan(_nonceSize, plain.Length), data.AsSpan(data.Length - _tagSize), plain);
        return Encoding.UTF8.GetString(plain);
    }

    private byte[] GetKey()
    {
        var key = Preferences.Get(_keyName, null, _alias);
        if (key == null)
        {
            key = Convert.ToBase64String(RandomNumberGenerator.GetBytes(32));
            Preferences.Set(_keyName, key, _alias);
        }
        return Convert.FromBase64String(key);
    }
}
