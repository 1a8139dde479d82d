using Common.Interfaces;
using SyncServer.Contracts.Models;

namespace SyncServer.Contracts.Interfaces;

/// <summary>
/// Registers a V1 phone at the sync server: the code and PIN from the shop open the customer's
/// keys, then the device is registered under the registration token.
/// </summary>
public interface IModelRegistrationService
{
    Task<(RsaKeys RsaKeys, string RegistrationToken)> GetRsaKeysAsync(string code, string pin);

    Task RegisterCustomerDeviceBySyncServerAsync(IUnitOfWork unitOfWork, Guid deviceId, string deviceName, string deviceInfo, string registrationToken, RsaKeys rsaKeys);
}
