/*
 * Turns a Base64 QR code and PIN into a Registration, then registers that device with the server
 * and stores it locally. GetRegistrationFromQrCodeAsync decodes the code, checks the V2 marker,
 * extracts the registration token through the QR code service, picks the backend from the token's
 * first letters and asks for a new device id. RegisterDeviceByServerAsync takes that Registration:
 * it posts the device to get the customer id, then inserts a customer configuration and a device
 * entity through the caller's unit of work. Data synchronisation is a separate call made through a
 * service factory.
 */
using Common.Interfaces;
using ElvoRo.AppVersionManagement;
using ElvoRo.BusinessException;
using ElvoRo.Database.V2.Entities;
using ElvoRo.Database.V2.Entities.SubEntities;
using ElvoRo.Interfaces;
using ElvoRo.Models;
using TalviRex.Contracts.Next.Dtos;
using TalviRex.Contracts.Next.Dtos.SubDtos;
using TalviRex.Contracts.Next.Interfaces;
using TalviRex.Helpers.Interfaces;
using System.Text;
using DeviceIdiom = ElvoRo.Database.V2.Entities.SubEntities.DeviceIdiom;
using DeviceType = ElvoRo.Database.V2.Entities.SubEntities.DeviceType;

namespace ElvoRo.Services;

public class RegistrationServiceV2(
    IQrCodeService qrCodeService,
    ICustomerRestClientV2 restClient,
    IDeviceService deviceService,
    IMapperService mapperService,
    Func<ISynchronisationService> synchronisationServiceFactory,
    IBackendKindService backendKindManager) : IRegistrationService
{
    private readonly IQrCodeService _qrCodeService = qrCodeService;
    private readonly ICustomerRestClientV2 _restClient = restClient;
    private readonly IDeviceService _deviceService = deviceService;
    private readonly IMapperService _mapperService = mapperService;
    private readonly Func<ISynchronisationService> _synchronisationServiceFactory = synchronisationServiceFactory;
    private readonly IBackendKindService _backendKindManager = backendKindManager;

    /// <summary>
    /// The decoded QR text must begin with this marker for the V2 paths to accept it.
    /// </summary>
    public const string QrCodePrefixV2 = "ipnqrcodeV2";
    public const string TestQrCodeV2 = "aXBucXJjb2RlVjI7UnZFfzhTfXFWc3V6V1xzbjVtPGlCP0F7V288YXhtTEFrNXtQM0Rcf244UXlGRHhybnB+c0dZdWJTVnReaFM2XzZWTG5JRldJN2w0XEU5WT1tMlVxN0ZJeXo6Um1HNT15dTR5PzBvaXp5MjpgeD9B";

    public string QrCodePrefix => QrCodePrefixV2;

    /// <summary>
    /// Returns false instead of throwing when the input is null or not valid Base64, so callers can
    /// test any string.
    /// </summary>
    public static bool DoesQrCodeStartWithPrefixV2(string qrCode)
    {
        try
        {
            var qrCodeUtf8 = ConvertBase64ToUtf8(qrCode);
            return qrCodeUtf8.StartsWith(QrCodePrefixV2);
        }
        catch
        {
            return false;
        }
    }

    public async Task<Registration> GetRegistrationFromQrCodeAsync(string base64QrCode, string qrCodePin)
    {
        try
        {
            // Malformed Base64 throws here and reaches the caller as WrongPinException through the
            // general catch below.
            var qrCodeUtf8 = ConvertBase64ToUtf8(base64QrCode);

            if (!qrCodeUtf8.StartsWith(QrCodePrefixV2))
            {
                throw new WrongQrCodeException();
            }

            // The PIN is used here; a token that cannot be read with it throws and is likewise
            // reported as WrongPinException.
            var registrationToken = _qrCodeService.GetRegistrationTokenFromUtf8QrCode(qrCodeUtf8, qrCodePin);
            // Strips any backend marker from the token and sets the backend kind before the device
            // id is requested.
            registrationToken = await TrySetBackend(registrationToken);

            var deviceId = await _deviceService.GetNewDeviceId();

            return new Registration
            {
                RegistrationToken = registrationToken,
                Pin = qrCodePin,
                DeviceId = deviceId
            };
        }
        catch (WrongQrCodeException)
        {
            // Rethrown as is so that a code without the marker is not reported as a wrong PIN by
            // the catch-all that follows.
            throw;
        }
        catch
        {
            throw new WrongPinException();
        }
    }

    private async Task<string> TrySetBackend(string registrationToken)
    {
        // Takes at most three characters so short tokens don't throw; for example "DevSlotABC"
        // gives "Dev", selects DevSlot and returns "ABC" after cutting the seven characters of
        // that name.
        var firstPositions = registrationToken.Substring(0, Math.Min(3, registrationToken.Length));
        switch (firstPositions)
        {
            case "Tes":
                await _backendKindManager.InitializeBackendKindAsync(BackendKind.TestingSlot);
                return registrationToken[BackendKind.TestingSlot.ToString().Length..^0];
            case "Dev":
                await _backendKindManager.InitializeBackendKindAsync(BackendKind.DevSlot);
                return registrationToken[BackendKind.DevSlot.ToString().Length..^0];
            case "Pro":
                await _backendKindManager.InitializeBackendKindAsync(BackendKind.Production);
                return registrationToken[BackendKind.Production.ToString().Length..^0];
            // Any other start, including an empty token, selects Production and keeps the token
            // whole.
            default:
                await _backendKindManager.InitializeBackendKindAsync(BackendKind.Production);
                return registrationToken;
        }
    }

    /// <summary>
    /// Sends the device description to the server and returns the id it answers with, which
    /// RegisterDeviceByServerAsync uses as the customer id.
    /// </summary>
    public async Task<Guid> PostDeviceAsync(Guid deviceId, string registrationToken)
    {
        var device = new DeviceCreateV1ApiDTO
        {
            Id = deviceId,
            RegistrationToken = registrationToken,
            Name = _deviceService.GetDeviceName(),
            Manufacturer = _deviceService.GetManufacturer(),
            Model = _deviceService.GetModel(),
            OSVersion = _deviceService.GetOSVersion(),
            Platform = _mapperService.Map<DevicePlateformV1ApiDTO>(_deviceService.GetDevicePlatform()),
            Idiom = _mapperService.Map<DeviceIdiomV1ApiDTO>(_deviceService.GetDeviceIdiom()),
            Type = _mapperService.Map<DeviceTypeV1ApiDTO>(_deviceService.GetDeviceType()),
            NotificationToken = _deviceService.CrossFirebasePushNotificationToken
        };

        var customerId = await _restClient.PostDeviceAsync(device);
        return customerId;
    }

    /// <summary>
    /// Null or empty input comes back unchanged; decoded text without the marker is returned
    /// decoded, not as the original Base64; invalid Base64 throws.
    /// </summary>
    public string RemovePrefix(string qrCode)
    {
        if (string.IsNullOrEmpty(qrCode))
        {
            return qrCode;
        }

        var qrCodeUtf8 = ConvertBase64ToUtf8(qrCode);
        if (!qrCodeUtf8.StartsWith(QrCodePrefixV2))
        {
            return qrCodeUtf8;
        }

        return _qrCodeService.RemovePrefix(qrCodeUtf8);
    }

    /// <summary>
    /// Throws FormatException for invalid Base64 and ArgumentNullException for null; the other
    /// methods rely on this to detect bad codes.
    /// </summary>
    public static string ConvertBase64ToUtf8(string base64Text)
    {
        var utf8Bytes = Convert.FromBase64String(base64Text);
        return Encoding.UTF8.GetString(utf8Bytes);
    }

    public async Task CheckServerAvailabilityAsync()
    {
        await _restClient.PingAsync();
    }

    public async Task RegisterDeviceByServerAsync(IUnitOfWork unitOfWork, Registration registration)
    {
        var registrationV2 = registration;
        // The server call comes first so the customer id exists before any local row is built; if
        // it throws, nothing is inserted.
        var customerId = await PostDeviceAsync(registration.DeviceId, registration.RegistrationToken);
        // registrationV2 is the same object as registration, so this assignment is what the next
        // line reads back.
        registrationV2.CustomerId = customerId;

        // The configuration is inserted before the device entity, both through the caller's unit
        // of work.
        await CreateCustomerConfigurationAsync(unitOfWork, registration, registration.CustomerId);
        await CreateDeviceAsync(unitOfWork, registration.DeviceId);
    }

    private static async Task CreateCustomerConfigurationAsync(IUnitOfWork unitOfWork, Registration registration, Guid customerId)
    {
        var configurationRepository = unitOfWork.Repository<CustomerConfigurationEntityV2>();
        var configuration = new CustomerConfigurationEntityV2
        {
            Id = Guid.NewGuid(),
            CustomerId = customerId,
            IsPrivacyPolicyAgreed = true, // Policy is agreed within the wizard navigation flow, so the device doesn't need to agree after synchronizing configuration
            RegistrationToken = registration.RegistrationToken,
            Pin = registration.Pin
        };
        await configurationRepository.InsertAsync(configuration);
    }

    private async Task CreateDeviceAsync(IUnitOfWork unitOfWork, Guid deviceId)
    {
        var deviceRepository = unitOfWork.Repository<DeviceEntityV2>();
        // Holds the same device details as PostDeviceAsync but mapped to the local entity enums;
        // UpdatedFromServerAt starts at DateTime.MinValue, so any real server timestamp compares
        // later.
        var device = new DeviceEntityV2
        {
            Id = deviceId,
            Name = _deviceService.GetDeviceName(),
            Manufacturer = _deviceService.GetManufacturer(),
            Model = _deviceService.GetModel(),
            OSVersion = _deviceService.GetOSVersion(),
            Platform = _mapperService.Map<DevicePlateform>(_deviceService.GetDevicePlatform()),
            Idiom = _mapperService.Map<DeviceIdiom>(_deviceService.GetDeviceIdiom()),
            Type = _mapperService.Map<DeviceType>(_deviceService.GetDeviceType()),
            NotificationToken = _deviceService.CrossFirebasePushNotificationToken,
            UpdatedFromServerAt = DateTime.MinValue
        };
        await deviceRepository.InsertAsync(device);
    }

    public async Task<bool> SynchronizeDataAsync()
    {
        // The service is obtained from the factory at call time rather than held from
        // construction.
        return await _synchronisationServiceFactory().SynchronizeAsync();
    }

    public Task AgreePolicyAndSaveDeviceAsync(IUnitOfWork unitOfWork)
    {
        // No additional steps, the policy was already saved within synchronization
        return Task.CompletedTask;
    }
}
