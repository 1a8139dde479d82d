/*
 * Registers a device by QR code: strips the fixed prefix from the scanned code, exchanges it and a
 * PIN for RSA keys and a registration token, then registers the device with the sync server under
 * a newly obtained device id. Separately, it records privacy-policy consent by attaching a
 * DeviceEntity for the current device to the stored customer configuration. Also wraps a server
 * ping and a data synchronisation run, using a new synchronisation service from the factory for
 * each run.
 */
using Common.Interfaces;
using ElvoRo.Entities;
using ElvoRo.Entities.Entities;
using ElvoRo.Entities.SubEntities;
using ElvoRo.Interfaces;
using ElvoRo.Models;
using SyncServer.Contracts.Interfaces;
using DeviceIdiom = ElvoRo.Entities.SubEntities.DeviceIdiom;
using DeviceType = ElvoRo.Entities.SubEntities.DeviceType;

namespace ElvoRo.Services;

public class RegistrationServiceV1(
    IDeviceService deviceService,
    IPingRestClient pingRestClient,
    IModelRegistrationService modelRegistrationService,
    IMapperService mapperService,
    Func<ISynchronisationService> synchronisationServiceFactory) : IRegistrationService
{
    public const string QrCodePrefixV1 = "ipnqrcode";
    
    public string QrCodePrefix => QrCodePrefixV1;
    
    public static bool DoesQrCodeStartWithPrefixV1(string qrCode)
    {
        return qrCode.StartsWith(QrCodePrefixV1);
    }
    
    /// <summary>
    /// Null or empty input and codes without the prefix come back unchanged; "ipnqrcodeABC" becomes
    /// "ABC".
    /// </summary>
    public string RemovePrefix(string qrcode)
    {
        if (string.IsNullOrEmpty(qrcode))
            return qrcode;
        
        if (!qrcode.StartsWith(QrCodePrefix))
            return qrcode;
        
        var input = qrcode;
        var prefixLength = QrCodePrefix.Length;
        return input.Substring(prefixLength, input.Length - prefixLength);
    }

    public async Task CheckServerAvailabilityAsync()
    {
        await pingRestClient.PingAsync();
    }

    public async Task<Registration> GetRegistrationFromQrCodeAsync(string utf8QrCode, string qrCodePin)
    {
        try
        {
            var code = RemovePrefix(utf8QrCode);
            (var rsaKeys, var registrationToken) = await modelRegistrationService.GetRsaKeysAsync(code, qrCodePin);
            
            return new Registration
            {
                RegistrationToken = registrationToken,
                RsaKeys = rsaKeys
            };
        }
        catch
        {
            throw;
        }
    }

    public async Task RegisterDeviceByServerAsync(IUnitOfWork unitOfWork, Registration registration)
    {
        // A fresh id from GetNewDeviceId, while GetDeviceAsync and GetDeviceEntityAsync read the
        // current one through GetDeviceId.
        var newDeviceId = await deviceService.GetNewDeviceId();
        var deviceName = deviceService.GetDeviceName();
        // Formatted as "Manufacturer, Model OSVersion".
        var deviceInfo = $"{deviceService.GetManufacturer()}, {deviceService.GetModel()} {deviceService.GetOSVersion()}";
        
        await modelRegistrationService.RegisterCustomerDeviceBySyncServerAsync(unitOfWork, newDeviceId, deviceName, deviceInfo, registration.RegistrationToken, registration.RsaKeys);
    }
    
    public async Task<bool> SynchronizeDataAsync()
    {
        return await synchronisationServiceFactory().SynchronizeAsync();
    }
    
    /// <summary>
    /// Builds an unsaved DeviceEntity for the current device under the given customer, mapping
    /// platform, idiom and type to the entity enums and stamping LastAccessAt with the current UTC
    /// time.
    /// </summary>
    public virtual async Task<DeviceEntity> GetDeviceAsync(Guid customerId)
    {
        var utcNow = DateTime.UtcNow;

        return new DeviceEntity
        {
            Id = await deviceService.GetDeviceId(),
            CustomerId = customerId,
            Name = deviceService.GetDeviceName(),
            Manufacturer = deviceService.GetManufacturer(),
            Model = deviceService.GetModel(),
            OSVersion = deviceService.GetOSVersion(),
            Platform = mapperService.Map<DevicePlateform>(deviceService.GetDevicePlatform()),
            Idiom = mapperService.Map<DeviceIdiom>(deviceService.GetDeviceIdiom()),
            Type = mapperService.Map<DeviceType>(deviceService.GetDeviceType()),
            NotificationToken = deviceService.CrossFirebasePushNotificationToken,
            LastAccessAt = utcNow
        };
    }
    
    /// <summary>
    /// Reuses the stored row for the current device id or builds a new one, adds it to the
    /// configuration's Devices only if it is not already there, then sets consent and ShouldSync;
    /// nothing is saved here, so the caller must save the unit of work.
    /// </summary>
    public async Task AgreePolicyAndSaveDeviceAsync(IUnitOfWork unitOfWork)
    {
        var configEntity = await GetConfigEntityAsync(unitOfWork)!;
        
        var deviceEntity = await GetDeviceEntityAsync(unitOfWork);
        deviceEntity ??= await GetDeviceAsync(configEntity.CustomerId);
        
        if (!configEntity.Devices.Contains(deviceEntity))
            configEntity.Devices.Add(deviceEntity);
        
        configEntity.IsPrivacyPolicyAgreed = true;
        configEntity.ShouldSync = true;
    }
    
    public async Task<DeviceEntity?> GetDeviceEntityAsync(IUnitOfWork unitOfWork)
    {
        var deviceId = await deviceService.GetDeviceId();

        return await unitOfWork.Repository<DeviceEntity>()
            .GetSingleOrDefaultAsync(x => x.Id == deviceId);
    }
    
    /// <summary>
    /// Returns the first configuration record, or null when none exists.
    /// </summary>
    public static async Task<CustomerConfigurationEntity?> GetConfigEntityAsync(IUnitOfWork unitOfWork)
    {
        return await unitOfWork.Repository<CustomerConfigurationEntity>().GetFirstOrDefaultAsync();
    }
}
