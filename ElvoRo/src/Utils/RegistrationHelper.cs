/*
 * Records device registration as the presence of a marker file under PathService.DefaultPath. Only
 * the file's existence is checked; its text is never read back.
 */
using ElvoRo.Services.Core;
using System.IO;

namespace ElvoRo.Utils;

public class RegistrationHelper
{
    public static readonly string DefaultPath = Path.Combine(PathService.DefaultPath, "DeviceIsRegistrated.txt");

    public static bool IsDeviceRegistrated()
    {
        return File.Exists(DefaultPath);
    }

    public static void SetDeviceRegistrated()
    {
        File.WriteAllText(DefaultPath, "Registration Successfull");
    }
}
