using System.Text;
using Common.Interfaces;
using SyncServer.Contracts.Dtos;
using SyncServer.Contracts.Entities;
using SyncServer.Contracts.Interfaces;
using SyncServer.Contracts.Models;

namespace SyncServer.Contracts.Services.Models;

/// <summary>
/// A V1 code (after its prefix) is base64 of the customer's registration token. The key container
/// the shop saved under that token holds the customer's RSA keys encrypted with the PIN.
/// </summary>
public class ModelRegistrationService(
    IRightsRestClient rightsRestClient,
    ISimpleEncryptionService simpleEncryptionService,
    ISerializationService serializationService) : IModelRegistrationService
{
    /// <summary>
    /// A code that is not base64 throws FormatException, an unknown token KeyNotFoundException and
    /// a wrong PIN fails to decrypt the container.
    /// </summary>
    public async Task<(RsaKeys RsaKeys, string RegistrationToken)> GetRsaKeysAsync(string code, string pin)
    {
        var registrationToken = Encoding.UTF8.GetString(Convert.FromBase64String(code));
        var keyContainer = await rightsRestClient.GetKeyContainer(registrationToken);
        var rsaKeys = serializationService.DeserializeChanges<RsaKeys>(simpleEncryptionService.Decrypt(keyContainer, pin));
        return (rsaKeys, registrationToken);
    }

    /// <summary>
    /// Registers the device for the token's user, opens the session and keeps the credentials in
    /// the unit of work (the caller saves).
    /// </summary>
    public async Task RegisterCustomerDeviceBySyncServerAsync(IUnitOfWork unitOfWork, Guid deviceId, string deviceName, string deviceInfo, string registrationToken, RsaKeys rsaKeys)
    {
        var userId = await rightsRestClient.RegisterDeviceAsync(new RegisterDeviceRequest
        {
            RegistrationToken = registrationToken, DeviceId = deviceId, Name = deviceName, Info = deviceInfo,
        });
        await rightsRestClient.LoginAsync(userId, registrationToken);
        await unitOfWork.Repository<SyncCredentialsEntity>().InsertAsync(new SyncCredentialsEntity
        {
            Id = Guid.NewGuid(), UserId = userId, DeviceId = deviceId, RegistrationToken = registrationToken,
            PublicRsaKey = rsaKeys.PublicKey, PrivateRsaKey = rsaKeys.PrivateKey,
        });
    }
}
