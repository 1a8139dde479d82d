// Stand-in for Android.Content (the Android platform): contexts, intents and the package manager
// of the stand-in device.
using Android.App;
using Android.Content.PM;
using Android.OS;

namespace Android.Content;

public abstract class Context
{
    public const string NotificationService = "notification";

    private static readonly NotificationManager _notificationManager = new();

    /// <summary>
    /// The app's package name, from the running MAUI app's AppInfo.
    /// </summary>
    public virtual string PackageName => Microsoft.Maui.ApplicationModel.AppInfo.Current.PackageName;

    public virtual PackageManager PackageManager { get; } = new();

    public abstract Context ApplicationContext { get; }

    public object? GetSystemService(string name) => name == NotificationService ? _notificationManager : null;

    /// <summary>
    /// Starting another app's activity leaves this app; the stand-in device says which app it
    /// opens.
    /// </summary>
    public virtual void StartActivity(Intent intent)
        => Console.WriteLine($"[Android] startet {intent.Package ?? intent.Action}");
}

public class ContextWrapper : Context
{
    public override Context ApplicationContext => Android.App.Application.Context;
}

[Flags]
public enum ActivityFlags
{
    NewTask = 0x10000000,
    SingleTop = 0x20000000,
    ClearTop = 0x04000000
}

public class Intent(string? action = null)
{
    public const string ActionMain = "android.intent.action.MAIN";

    public string? Action { get; } = action;

    public string? Package { get; set; }

    public ActivityFlags Flags { get; private set; }

    public Bundle? Extras { get; set; }

    public Intent SetFlags(ActivityFlags flags)
    {
        Flags = flags;
        return this;
    }
}
