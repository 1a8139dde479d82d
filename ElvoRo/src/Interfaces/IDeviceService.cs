/*
 * Device facts for the app: identifiers, display size, hardware and OS strings, platform, idiom
 * and type, plus a settable push-notification token.
 */
using ElvoRo.Models.SubModels;
using DeviceType = ElvoRo.Models.SubModels.DeviceType;
using DeviceIdiom = ElvoRo.Models.SubModels.DeviceIdiom;

namespace ElvoRo.Interfaces;

public interface IDeviceService
{
    string? CrossFirebasePushNotificationToken { get; set; }

    double DisplayHeight { get; }

    double DisplayWidth { get; }

    Task<Guid> GetDeviceId();

    Task<Guid> GetNewDeviceId();

    string GetDeviceName();

    string GetOSVersion();

    string GetManufacturer();

    string GetModel();

    DevicePlateform GetDevicePlatform();

    DeviceIdiom GetDeviceIdiom();

    DeviceType GetDeviceType();

    string GetAppInfo();
}
