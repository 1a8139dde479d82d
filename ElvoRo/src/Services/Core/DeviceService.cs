/*
 * Reports facts about the device and app (display size in pixels, name, maker, model, OS, type,
 * idiom, platform, app version) by reading MAUI's DeviceInfo, DeviceDisplay and AppInfo and
 * mapping them to the app's own enums. It also keeps a persistent device id in secure storage:
 * GetDeviceId creates and stores a Guid on first use and copies it into LoggingCacheService, so
 * logging can tag events with it. GetNewDeviceId drops the stored id and lets GetDeviceId make a
 * new one. CrossFirebasePushNotificationToken is a plain settable holder.
 */
using ElvoRo.Interfaces;
using ElvoRo.Models.SubModels;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Storage;
using DeviceType = ElvoRo.Models.SubModels.DeviceType;
using DeviceIdiom = ElvoRo.Models.SubModels.DeviceIdiom;

namespace ElvoRo.Services.Core
{
    public class DeviceService : IDeviceService
    {
        /// <summary>
        /// Secure-storage key under which the device id is kept as a Guid string; both id methods
        /// read and write it, so they must use the same key.
        /// </summary>
        private const string _keyDeviceId = "DeviceId";

        public string CrossFirebasePushNotificationToken { get; set; }
            
        /// <summary>
        /// Read again on each access from the main display, in pixels rather than
        /// device-independent units.
        /// </summary>
        public double DisplayHeight => DeviceDisplay.MainDisplayInfo.Height;

        public double DisplayWidth => DeviceDisplay.MainDisplayInfo.Width;

        /// <summary>
        /// If a stored id exists it is removed, so the GetDeviceId call below finds nothing and
        /// generates and stores a fresh Guid. Any exception gives a random Guid that is not stored.
        /// </summary>
        public async Task<Guid> GetNewDeviceId()
        {
            try
            {
                var oldDeviceId = await SecureStorageService.GetStringAsync(_keyDeviceId);

                if (!string.IsNullOrWhiteSpace(oldDeviceId))
                {
                    SecureStorage.Remove(_keyDeviceId);
                }
                
                return await GetDeviceId();
            }
            catch
            {
                return Guid.NewGuid();
            }
        }

        public async Task<Guid> GetDeviceId()
        {
            try
            {
                var deviceId = await SecureStorageService.GetStringAsync(_keyDeviceId);

                // Empty or whitespace means either the first run or an id removed by
                // GetNewDeviceId; a new Guid is created and stored before parsing.
                if (string.IsNullOrWhiteSpace(deviceId))
                {
                    deviceId = Guid.NewGuid().ToString();

                    await SecureStorage.SetAsync(_keyDeviceId, deviceId);
                }

                // Guid.Parse throws on a stored value that is not a Guid; the catch then returns a
                // random unsaved Guid, and the stored value stays as it is.
                var result = Guid.Parse(deviceId);

                // The logging cache rewrites its file only when the id changed; an exception while
                // writing also ends in the catch below.
                LoggingCacheService.SetDeviceId(result);

                return result;
            }
            catch
            {
                return Guid.NewGuid();
            }
        }

        public string GetDeviceName() => DeviceInfo.Name;

        public string GetManufacturer() => DeviceInfo.Manufacturer;

        public string GetModel() => DeviceInfo.Model;

        /// <summary>
        /// For example, platform Android with version string 14 gives "Android, 14".
        /// </summary>
        public string GetOSVersion() => $"{DeviceInfo.Platform}, {DeviceInfo.VersionString}";

        public DeviceType GetDeviceType()
        {
            switch (DeviceInfo.DeviceType)
            {
                case Microsoft.Maui.Devices.DeviceType.Physical:
                    return DeviceType.Physical;
                case Microsoft.Maui.Devices.DeviceType.Virtual:
                    return DeviceType.Virtual;
                default:
                    return DeviceType.Unknown;
            }
        }

        public DeviceIdiom GetDeviceIdiom()
        {
            // Only phone and tablet are mapped; desktop, TV, watch and any other idiom become
            // Unknown.
            if (DeviceInfo.Idiom == Microsoft.Maui.Devices.DeviceIdiom.Phone)
            {
                return DeviceIdiom.Phone;
            }
            
            if (DeviceInfo.Idiom == Microsoft.Maui.Devices.DeviceIdiom.Tablet)
            {
                return DeviceIdiom.Tablet;
            }

            return DeviceIdiom.Unknown;
        }

        public DevicePlateform GetDevicePlatform()
        {
            // Only iOS and Android are mapped; any other platform becomes Unknown.
            if (DeviceInfo.Platform == Microsoft.Maui.Devices.DevicePlatform.iOS)
            {
                return DevicePlateform.iOS;
            }
            
            if (DeviceInfo.Platform == Microsoft.Maui.Devices.DevicePlatform.Android)
            {
                return DevicePlateform.Android;
            }

            return DevicePlateform.Unknown;
        }

        public string GetAppInfo() => AppInfo.Current.VersionString;
    }
}
