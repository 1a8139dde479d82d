using SyncServer.Contracts.Services;
using TalviRex.Helpers.Interfaces;

namespace TalviRex.Helpers.Services;

/// <summary>
/// The V2 app encrypts the same way as the sync server's simple encryption: AES-GCM with a key
/// derived from the password, so a wrong password fails to decrypt.
/// </summary>
public class SimpleEncryptionV2Service : SimpleEncryptionService, ISimpleEncryptionV2Service
{
}
