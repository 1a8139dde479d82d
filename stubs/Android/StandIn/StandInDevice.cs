// Stand-in for the Android platform: the phone itself. It starts an app as Android does (its
// MauiApplication, then its MainLauncher activity through OnCreate, OnStart and OnResume), with
// MAUI's platform services in place, and shows the app on a text screen.
using System.Reflection;
using Android.App;
using Android.Content;
using Microsoft.Maui;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Dispatching;
using Microsoft.Maui.Storage;

namespace Android.StandIn;

public static class StandInDevice
{
    /// <summary>
    /// The phone's data folder: the environment variable ELVORO_DATA_DIR, else ".elvoro-phone" in
    /// the working folder. It is the phone's home folder too, so a new folder is a new phone.
    /// </summary>
    public static string DataFolder { get; private set; } = string.Empty;

    public static UiThread Ui { get; private set; } = null!;

    public static Activity? CurrentActivity { get; private set; }

    /// <summary>
    /// Starts the app in the given assembly and runs the text screen until the input ends.
    /// </summary>
    public static void Run(Assembly app, TextReader input, TextWriter output)
    {
        var screen = new ScreenOutput(output);
        // What the phone's parts print (such as an app it starts) is on the screen too.
        Console.SetOut(screen);
        Boot(app, screen);
        new TextScreen(Ui, screen).Run(input);
    }

    /// <summary>
    /// Sets up the phone and starts the app, without a screen.
    /// </summary>
    public static void Boot(Assembly app, TextWriter output)
    {
        DataFolder = Directory.CreateDirectory(Environment.GetEnvironmentVariable("ELVORO_DATA_DIR") is { Length: > 0 } dir
            ? dir : Path.Combine(Environment.CurrentDirectory, ".elvoro-phone")).FullName;
        Environment.SetEnvironmentVariable("HOME", DataFolder);
        // The phone's documents folder exists, as on Android (.NET reports a missing one as "").
        Directory.CreateDirectory(Path.Combine(DataFolder, "Documents"));

        Ui = new UiThread();
        var dispatcher = new UiDispatcher(Ui);
        DispatcherProvider.SetCurrent(dispatcher);
        SetInternal(typeof(MainThread), "SetCustomImplementation", (Func<bool>)(() => Ui.IsCurrent), (Action<Action>)Ui.Run);
        SetInternal(typeof(FileSystem), "SetCurrent", new PhoneFileSystem(DataFolder));
        SetInternal(typeof(Preferences), "SetDefault", new PhonePreferences(DataFolder));
        SetInternal(typeof(SecureStorage), "SetDefault", new PhoneSecureStorage(DataFolder));
        SetInternal(typeof(DeviceInfo), "SetCurrent", new PhoneDeviceInfo());
        SetInternal(typeof(AppInfo), "SetCurrent", new PhoneAppInfo(app));
        SetInternal(typeof(DeviceDisplay), "SetCurrent", new PhoneDisplay());
        PhonePermissions.Install();
        PhoneDialogs.Install();
        var outside = new PhoneOutside(output);
        SetInternal(typeof(Launcher), "SetDefault", outside);
        SetInternal(typeof(Browser), "SetDefault", outside);
        SetInternal(typeof(Microsoft.Maui.ApplicationModel.Communication.Email), "SetDefault", outside);
        SetInternal(typeof(Microsoft.Maui.ApplicationModel.Communication.PhoneDialer), "SetDefault", outside);
        SetInternal(typeof(Microsoft.Maui.ApplicationModel.DataTransfer.Share), "SetDefault", outside);

        Ui.Invoke(() =>
        {
            var applicationType = app.GetTypes().Single(t => typeof(MauiApplication).IsAssignableFrom(t) && !t.IsAbstract);
            var application = (MauiApplication)Activator.CreateInstance(applicationType)!;
            application.OnCreate();

            var launcher = app.GetTypes().Single(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
            var activity = (Activity)Activator.CreateInstance(launcher)!;
            activity.Intent = new Intent(Intent.ActionMain) { Package = AppInfo.Current.PackageName };
            CurrentActivity = activity;
            activity.PerformCreate(null);
            activity.PerformStart();
            activity.PerformResume();
            return 0;
        });
    }

    /// <summary>
    /// MAUI keeps the setters of its platform services internal; the platform sets them once here.
    /// </summary>
    private static void SetInternal(Type type, string method, params object[] arguments)
        => type.GetMethod(method, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public)!.Invoke(null, arguments);
}
