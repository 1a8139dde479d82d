/*
 * Checks or requests push-notification and calendar permissions, each returning a bool result.
 */
namespace ElvoRo.Interfaces;

public interface IPermissionService
{
    Task<bool> CheckPushNotificationAsync();

    Task<bool> AskUserForPushNotificationAsync();

    Task<bool> CheckCalendarPermissionAsync();

    Task<bool> AskUserForCalendarPermissionAsync();
}
