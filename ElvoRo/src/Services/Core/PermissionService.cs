/*
 * Checks and requests the notification and calendar-write permissions, reducing each result to a
 * bool that is true only when the permission is granted.
 */
using ElvoRo.Interfaces;
using ZXing;
using Permissions = Microsoft.Maui.ApplicationModel.Permissions;

namespace ElvoRo.Services.Core
{
    public class PermissionService : IPermissionService
    {
        /// <summary>
        /// Only Android API 33 and later query the notification permission. Older Android versions
        /// and other platforms return true without checking.
        /// </summary>
        public async Task<bool> CheckPushNotificationAsync()
        {
            // NOTE: Ab API 33 Erlaubnis einholen
            if (OperatingSystem.IsAndroidVersionAtLeast(33)
                && await Permissions.CheckStatusAsync<Permissions.PostNotifications>() is not PermissionStatus.Granted)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// The permission request is dispatched to the application's UI dispatcher. The version
        /// gate is the same as in CheckPushNotificationAsync.
        /// </summary>
        public async Task<bool> AskUserForPushNotificationAsync()
        {
            // NOTE: Ab API 33 Erlaubnis einholen
            if (OperatingSystem.IsAndroidVersionAtLeast(33)
                && await Application.Current.Dispatcher.DispatchAsync(Permissions.RequestAsync<Permissions.PostNotifications>) is not PermissionStatus.Granted)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Unlike the notification checks, this calendar check applies on every platform and OS
        /// version.
        /// </summary>
        public async Task<bool> CheckCalendarPermissionAsync()
        {
            if (await Permissions.CheckStatusAsync<Permissions.CalendarWrite>() is not PermissionStatus.Granted)
            {
                return false;
            }
            return true;
        }

        public async Task<bool> AskUserForCalendarPermissionAsync()
        {
            // Any status other than Granted, including Denied or Unknown, yields false.
            if (await Application.Current.Dispatcher.DispatchAsync(Permissions.RequestAsync<Permissions.CalendarWrite>) is not PermissionStatus.Granted)
            {
                return false;
            }
            return true;
        }
    }
}
