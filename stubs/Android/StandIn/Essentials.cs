// Stand-in for the Android platform: MAUI Essentials as the stand-in phone provides them. Storage
// lives in files under the phone's data folder; device and app facts are the stand-in phone's.
using System.Globalization;
using System.Text.Json;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Storage;

namespace Android.StandIn;

internal sealed class PhoneFileSystem(string dataFolder) : IFileSystem
{
    public string CacheDirectory { get; } = Directory.CreateDirectory(Path.Combine(dataFolder, "cache")).FullName;

    public string AppDataDirectory { get; } = Directory.CreateDirectory(Path.Combine(dataFolder, "files")).FullName;

    /// <summary>
    /// The app package's raw assets are the files in the "Raw" folder beside the app.
    /// </summary>
    public Task<Stream> OpenAppPackageFileAsync(string filename)
        => Task.FromResult<Stream>(File.OpenRead(Path.Combine(AppContext.BaseDirectory, "Raw", filename)));

    public Task<bool> AppPackageFileExistsAsync(string filename)
        => Task.FromResult(File.Exists(Path.Combine(AppContext.BaseDirectory, "Raw", filename)));
}

/// <summary>
/// A JSON file of string values, written after every change (whole, so a phone switched off
/// meanwhile keeps the last one). One lock for all, as each call to Preferences makes its own.
/// </summary>
internal sealed class JsonFileStore(string path)
{
    private static readonly object _lock = new();

    private Dictionary<string, string> Load()
        => File.Exists(path) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path)) ?? [] : [];

    public string? Get(string key)
    {
        lock (_lock) return Load().GetValueOrDefault(key);
    }

    public void Change(Action<Dictionary<string, string>> change)
    {
        lock (_lock)
        {
            var values = Load();
            change(values);
            Directory.CreateDirectory(Path.GetDirectoryName(path)!);
            File.WriteAllText(path + ".new", JsonSerializer.Serialize(values));
            File.Move(path + ".new", path, true);
        }
    }
}

internal sealed class PhonePreferences(string dataFolder) : IPreferences
{
    private JsonFileStore Store(string? sharedName)
        => new(Path.Combine(dataFolder, "shared_prefs", (sharedName ?? "default") + ".json"));

    public bool ContainsKey(string key, string? sharedName = null) => Store(sharedName).Get(key) != null;

    public void Remove(string key, string? sharedName = null) => Store(sharedName).Change(v => v.Remove(key));

    public void Clear(string? sharedName = null) => Store(sharedName).Change(v => v.Clear());

    public void Set<T>(string key, T value, string? sharedName = null)
        => Store(sharedName).Change(v =>
        {
            if (value is null) v.Remove(key);
            else v[key] = value is DateTime d ? d.ToBinary().ToString(CultureInfo.InvariantCulture)
                : Convert.ToString(value, CultureInfo.InvariantCulture)!;
        });

    public T Get<T>(string key, T defaultValue, string? sharedName = null)
    {
        var text = Store(sharedName).Get(key);
        if (text is null) return defaultValue;
        var type = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
        if (type == typeof(DateTime)) return (T)(object)DateTime.FromBinary(long.Parse(text, CultureInfo.InvariantCulture));
        if (type == typeof(DateTimeOffset)) return (T)(object)DateTimeOffset.Parse(text, CultureInfo.InvariantCulture);
        return (T)Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
    }
}

/// <summary>
/// The phone's protected storage: a file in its data folder that only the app reads.
/// </summary>
internal sealed class PhoneSecureStorage(string dataFolder) : ISecureStorage
{
    private readonly JsonFileStore _store = new(Path.Combine(dataFolder, "secure_storage.json"));

    public Task<string?> GetAsync(string key) => Task.FromResult(_store.Get(key));

    public Task SetAsync(string key, string value)
    {
        _store.Change(v => v[key] = value);
        return Task.CompletedTask;
    }

    public bool Remove(string key)
    {
        var removed = false;
        _store.Change(v => removed = v.Remove(key));
        return removed;
    }

    public void RemoveAll() => _store.Change(v => v.Clear());
}

internal sealed class PhoneDeviceInfo : IDeviceInfo
{
    public string Model => "StandIn Phone";
    public string Manufacturer => "ElvoRo StandIn";
    public string Name => "Testtelefon";
    public string VersionString => "14";
    public Version Version => new(14, 0);
    public DevicePlatform Platform => DevicePlatform.Android;
    public DeviceIdiom Idiom => DeviceIdiom.Phone;
    // A phone with a camera (the text screen's `scan`), so the app takes no emulator shortcuts.
    public DeviceType DeviceType => DeviceType.Physical;
}

internal sealed class PhoneAppInfo(System.Reflection.Assembly app) : IAppInfo
{
    public string PackageName => "de.elvoro.app";
    public string Name => app.GetName().Name ?? "ElvoRo";
    public string VersionString => Version.ToString(3);
    public Version Version => app.GetName().Version ?? new Version(1, 0, 0);
    public string BuildString => Version.Revision.ToString(CultureInfo.InvariantCulture);
    public void ShowSettingsUI() => Console.WriteLine("[Android] öffnet die App-Einstellungen");
    public AppTheme RequestedTheme => AppTheme.Light;
    public AppPackagingModel PackagingModel => AppPackagingModel.Packaged;
    public LayoutDirection RequestedLayoutDirection => LayoutDirection.LeftToRight;
}

/// <summary>
/// A 411 x 891 dp portrait phone screen at density 2.625 (1080 x 2340 pixels).
/// </summary>
internal sealed class PhoneDisplay : IDeviceDisplay
{
    public bool KeepScreenOn { get; set; }

    public DisplayInfo MainDisplayInfo { get; } = new(1080, 2340, 2.625, DisplayOrientation.Portrait, DisplayRotation.Rotation0);

    public event EventHandler<DisplayInfoChangedEventArgs>? MainDisplayInfoChanged
    {
        add { }
        remove { }
    }
}

/// <summary>
/// Opening something outside the app leaves the stand-in phone: it says what it would open.
/// </summary>
internal sealed class PhoneOutside(TextWriter output) : ILauncher, IBrowser, Microsoft.Maui.ApplicationModel.Communication.IEmail,
    Microsoft.Maui.ApplicationModel.Communication.IPhoneDialer, Microsoft.Maui.ApplicationModel.DataTransfer.IShare
{
    private Task<bool> Show(string what)
    {
        output.WriteLine($"[Android] öffnet {what}");
        return Task.FromResult(true);
    }

    public Task<bool> CanOpenAsync(Uri uri) => Task.FromResult(true);

    public Task<bool> OpenAsync(Uri uri) => Show(uri.ToString());

    public Task<bool> OpenAsync(OpenFileRequest request) => Show($"die Datei {request.File?.FullPath}");

    public Task<bool> TryOpenAsync(Uri uri) => Show(uri.ToString());

    public Task<bool> OpenAsync(Uri uri, BrowserLaunchOptions options) => Show($"im Browser {uri}");

    public bool IsComposeSupported => true;

    public Task ComposeAsync(Microsoft.Maui.ApplicationModel.Communication.EmailMessage? message)
        => Show($"eine E-Mail an {string.Join(", ", message?.To ?? [])}: {message?.Subject}");

    public bool IsSupported => true;

    public void Open(string number) => Show($"das Telefon mit {number}");

    public Task RequestAsync(Microsoft.Maui.ApplicationModel.DataTransfer.ShareTextRequest request) => Show($"Teilen: {request.Text ?? request.Uri}");

    public Task RequestAsync(Microsoft.Maui.ApplicationModel.DataTransfer.ShareFileRequest request) => Show($"Teilen: {request.File?.FullPath}");

    public Task RequestAsync(Microsoft.Maui.ApplicationModel.DataTransfer.ShareMultipleFilesRequest request)
        => Show($"Teilen: {string.Join(", ", request.Files?.Select(f => f.FullPath) ?? [])}");
}
