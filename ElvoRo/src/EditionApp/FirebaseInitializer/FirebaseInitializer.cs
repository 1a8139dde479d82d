/*
 * Wires Firebase push messaging into a MAUI app: Firebase is initialized when an Android activity
 * is created, and handlers are attached to token, receive and tap events. A received notification
 * on a registered device goes through a semaphore gate and a 5-second delay, then triggers a full
 * synchronization and refreshes the view model of the visible page. A tapped notification is
 * matched on its exact title and either refreshes the matching page in place or navigates to it.
 * Every event handler swallows its own exceptions.
 */
using Plugin.Firebase.CloudMessaging;
using ElvoRo.Interfaces;
using ElvoRo;
using Plugin.Firebase.Core.Platforms.Android;
using Microsoft.Extensions.Logging;
using Microsoft.Maui.LifecycleEvents;
using ElvoRo.Utils;
using ElvoRo.Views;
using ElvoRo.ViewModels;

namespace EditionApp.FirebaseInitializer;

public static class FirebaseInitializer
{
    public static MauiAppBuilder RegisterFirebaseServices(this MauiAppBuilder builder)
    {
        // Firebase is initialized with the activity passed to each Android OnCreate callback.
        builder.ConfigureLifecycleEvents(events =>
        {
            events.AddAndroid(android => android.OnCreate((activity, _) =>
                CrossFirebase.Initialize(activity)));
        });

        // register for getting push notification token
        CrossFirebaseCloudMessaging.Current.TokenChanged += (s, p) =>
        {
            try
            {
                // The newest token overwrites the stored one; if the service cannot be resolved or
                // the call throws, the token is simply not stored.
                App.GetService<IDeviceService>().CrossFirebasePushNotificationToken = p.Token;
            }
            catch { }
        };

        // register for reaction of incoming notifications
        CrossFirebaseCloudMessaging.Current.NotificationReceived += async (s, p) =>
        {
            try
            {
                // Devices that are not registered skip synchronization entirely.
                if (!RegistrationHelper.IsDeviceRegistrated())
                    return;

                await HandlePushNotifications();
            }
            catch { }
        };

        // register for notifications when tapped 
        CrossFirebaseCloudMessaging.Current.NotificationTapped += async (s, p) =>
        {
            try
            {
                // Notifications without a title do nothing, and titles matching neither branch
                // below are ignored as well.
                if (string.IsNullOrEmpty(p.Notification.Title))
                    return;

                await Task.Delay(20); // just for 'currentPage' to be set after click of notification
                var currentPage = Shell.Current?.CurrentPage;

                if (p.Notification.Title == "Sie haben einen neuen Termin.")
                {
                    await TryReloadPage<MeineTerminePage, MeineTermineViewModel>(currentPage);
                }
                else if (p.Notification.Title == "Sie haben eine neue Nachricht.")
                {
                    await TryReloadPage<PostfachPage, PostfachViewModel>(currentPage);
                }
            }
            catch { }
        };

        return builder;
    }

    /// <summary>
    /// If the user already sees the target page, its view model refreshes in place; otherwise Shell
    /// navigates to a route named after the page type, with shouldSync=true in the query.
    /// </summary>
    private static async Task TryReloadPage<TBaseContentPage, TViewModel>(Page currentPage)
        where TBaseContentPage : BaseContentPage<TViewModel>
        where TViewModel : ViewModelBase
    {
        if (currentPage is TBaseContentPage castedPage)
        {
            await castedPage.ViewModel.RefreshAsync();
        }
        else
        {
            await Shell.Current.GoToAsync($"{typeof(TBaseContentPage).Name}?shouldSync=true");
        }
    }

    public static ViewModelBase GetViewModelToRefreshAfterNotification()
    {
        var currentPage = Shell.Current?.CurrentPage;

        if (currentPage is HomePage homePage)
        {
            return homePage.ViewModel;
        }
        else if (currentPage is MeineTerminePage meineTerminePage)
        {
            return meineTerminePage.ViewModel;
        }
        else if (currentPage is PostfachPage postfachPage)
        {
            return postfachPage.ViewModel;
        }

        // Any other page gets no UI refresh after synchronization.
        return null;
    }

    private static readonly SemaphoreSlim _lockHandlePushNotification = new(1); // allow 1

    public static async Task HandlePushNotifications()
    {
        try
        {
            // False means another notification holds the gate, so this one skips synchronization.
            if (!await HandleNotificationConcurrencyAsync())
                return;

            var synchronisationService = App.GetService<Func<ISynchronisationService>>()();
            await synchronisationService.SynchronizeAsync();

            // Refresh UI
            var viewModel = GetViewModelToRefreshAfterNotification();
            if (viewModel != null)
                await viewModel.PreInitialize();
        }
        catch (Exception ex)
        {
            App.GetService<ILogger<App>>()?.LogError(ex, "Error in 'HandlePushNotifications'.");
        }
    }

    public static async Task<bool> HandleNotificationConcurrencyAsync()
    {
        var success = false;

        try
        {
            // GetViewModelToRefreshAfterNotification() might need to wait for the synchronisation to finish updating the database.
            // With `Shell.Current?.CurrentPage` the ViewModels may not yet be set, because its UI data binding must perform first. Therefore use `await Task.Delay(5000)`.
            success = _lockHandlePushNotification.Wait(100);
            if (!success)
                return false;

            await Task.Delay(5000);
            return true;
        }
        finally
        {
            // Releasing without having acquired would raise the count above one and let two
            // notifications through at once.
            if (success)
                _lockHandlePushNotification.Release();
        }
    }
}
