/*
 * Sets up the app's shell. The constructor loads the shell's XAML layout and then registers page
 * types as navigation routes. Each route is named after its page class, so pages that are not
 * declared in the shell markup can still be opened by route string.
 */
using ElvoRo.Views.Root;
using ElvoRo.Views.Setup;

namespace ElvoRo;

public partial class AppShell : Shell
{
    public AppShell()
    {
        InitializeComponent();

        // Routes are registered only after the markup is loaded, once for each shell instance.
        RegisterRoutes();
    }

    private void RegisterRoutes()
    {
        // Each route string comes from nameof, so a renamed page class keeps its route in step
        // with its type.
        Routing.RegisterRoute(nameof(DebugPage), typeof(DebugPage));
        Routing.RegisterRoute(nameof(ThanksPage), typeof(ThanksPage));
        Routing.RegisterRoute(nameof(BildPage), typeof(BildPage));
        Routing.RegisterRoute(nameof(DavInfoPage), typeof(DavInfoPage));
        Routing.RegisterRoute(nameof(DevicesPage), typeof(DevicesPage));
        Routing.RegisterRoute(nameof(FirebasePage), typeof(FirebasePage));
        Routing.RegisterRoute(nameof(FirstSyncPage), typeof(FirstSyncPage));
        Routing.RegisterRoute(nameof(LoginPage), typeof(LoginPage));
        Routing.RegisterRoute(nameof(SettingsPage), typeof(SettingsPage));
        Routing.RegisterRoute(nameof(SucheKatalogseitePage), typeof(SucheKatalogseitePage));
        Routing.RegisterRoute(nameof(SchnellsucheBuchnummerPage), typeof(SchnellsucheBuchnummerPage));
        Routing.RegisterRoute(nameof(MediaplayerPage), typeof(MediaplayerPage));
        Routing.RegisterRoute(nameof(TimerPage), typeof(TimerPage));
        Routing.RegisterRoute(nameof(ICalPage), typeof(ICalPage));
        Routing.RegisterRoute(nameof(AboutPage), typeof(AboutPage));
        Routing.RegisterRoute(nameof(MediaInfoBasePage), typeof(MediaInfoBasePage));
        Routing.RegisterRoute(nameof(DokumenteVerwaltenPage), typeof(DokumenteVerwaltenPage));
    }

    private static DataTemplate CreateHiddenTemplate()
    {
        // The factory runs each time the template is used, returning a hidden layout with two
        // labels that hold only spaces.
        return new DataTemplate(() =>
        {
            var layout = new StackLayout { IsVisible = false };
            layout.Children.Add(new Label { Text = "  " });
            layout.Children.Add(new Label { Text = "  " });
            return layout;
        });
    }
}
