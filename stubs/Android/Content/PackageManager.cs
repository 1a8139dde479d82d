// Stand-in for Android.Content.PM (the Android platform): enums of the manifest and the package
// manager, which knows the apps installed on the stand-in device.
namespace Android.Content.PM;

public enum LaunchMode
{
    Multiple = 0,
    SingleTop = 1,
    SingleTask = 2,
    SingleInstance = 3
}

[Flags]
public enum ConfigChanges
{
    Orientation = 0x80,
    ScreenLayout = 0x100,
    UiMode = 0x200,
    ScreenSize = 0x400,
    SmallestScreenSize = 0x800,
    Density = 0x1000
}

public enum ScreenOrientation
{
    Unspecified = -1,
    Landscape = 0,
    Portrait = 1
}

public enum Permission
{
    Denied = -1,
    Granted = 0
}

[Flags]
public enum PackageInfoFlags
{
    Activities = 0x1
}

public class PackageInfo(string packageName)
{
    public string PackageName { get; } = packageName;
}

/// <summary>
/// Knows the apps installed on the stand-in device: the package names listed, comma-separated, in
/// the environment variable ELVORO_INSTALLED_APPS.
/// </summary>
public class PackageManager
{
    private static IReadOnlyCollection<string> InstalledPackages =>
        (Environment.GetEnvironmentVariable("ELVORO_INSTALLED_APPS") ?? string.Empty)
            .Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);

    public PackageInfo GetPackageInfo(string? packageName, Android.Content.PM.PackageInfoFlags flags)
        => Find(packageName);

    public PackageInfo GetPackageInfo(string? packageName, PackageInfoFlags flags)
        => Find(packageName);

    /// <summary>
    /// The intent that opens an installed app, or null when it is not installed.
    /// </summary>
    public Intent? GetLaunchIntentForPackage(string packageName)
        => InstalledPackages.Contains(packageName) ? new Intent(Intent.ActionMain) { Package = packageName } : null;

    private static PackageInfo Find(string? packageName)
        => packageName != null && InstalledPackages.Contains(packageName)
            ? new PackageInfo(packageName)
            : throw new NameNotFoundException(packageName);

    public sealed class PackageInfoFlags
    {
        private PackageInfoFlags(long value) => Value = value;

        public long Value { get; }

        public static PackageInfoFlags Of(long value) => new(value);
    }

    public class NameNotFoundException(string? name) : Exception(name);
}
