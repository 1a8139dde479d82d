// Stand-in for Android.App (the Android platform): activities, the application object and the
// notification manager, as far as ElvoRo calls them.
using Android.Content;
using Android.Content.PM;
using Android.OS;

namespace Android.App;

/// <summary>
/// Marks an activity and how Android starts it; MainLauncher is the one the launcher opens.
/// </summary>
[AttributeUsage(AttributeTargets.Class)]
public sealed class ActivityAttribute : Attribute
{
    public string? Theme { get; set; }

    public bool MainLauncher { get; set; }

    public LaunchMode LaunchMode { get; set; }

    public ConfigChanges ConfigurationChanges { get; set; }

    public ScreenOrientation ScreenOrientation { get; set; }
}

public class Activity : ContextWrapper
{
    /// <summary>
    /// The intent that started this activity, or the last one handed to OnNewIntent.
    /// </summary>
    public Intent? Intent { get; set; }

    protected virtual void OnCreate(Bundle? savedInstanceState)
    {
    }

    protected virtual void OnPostCreate(Bundle? savedInstanceState)
    {
    }

    public virtual void OnPostCreate(Bundle? savedInstanceState, PersistableBundle? persistentState)
    {
    }

    protected virtual void OnStart()
    {
    }

    protected virtual void OnResume()
    {
    }

    protected virtual void OnNewIntent(Intent? intent)
    {
    }

    public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults)
    {
    }

    /// <summary>
    /// The stand-in phone drives an activity's lifecycle through these, as Android does.
    /// </summary>
    internal void PerformCreate(Bundle? savedInstanceState)
    {
        OnCreate(savedInstanceState);
        OnPostCreate(savedInstanceState);
    }

    internal void PerformStart() => OnStart();

    internal void PerformResume() => OnResume();
}

public class Application : ContextWrapper
{
    /// <summary>
    /// The running application, set when it is created.
    /// </summary>
    public static Context Context { get; private set; } = null!;

    public Application()
    {
        Context = this;
    }

    public override Context ApplicationContext => this;
}

public enum NotificationImportance
{
    None = 0,
    Min = 1,
    Low = 2,
    Default = 3,
    High = 4,
    Max = 5
}

public class NotificationChannel(string id, string name, NotificationImportance importance)
{
    public string Id { get; } = id;

    public string Name { get; } = name;

    public NotificationImportance Importance { get; } = importance;
}

/// <summary>
/// Holds the notification channels the app creates, by id.
/// </summary>
public class NotificationManager
{
    private readonly Dictionary<string, NotificationChannel> _channels = [];

    public void CreateNotificationChannel(NotificationChannel channel) => _channels[channel.Id] = channel;

    public NotificationChannel? GetNotificationChannel(string id) => _channels.GetValueOrDefault(id);
}
