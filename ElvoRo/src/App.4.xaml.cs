/*
 * Sets up the app when it is constructed. It picks the UI culture from saved preferences, opens
 * the local database on a background task, and subscribes to a notification topic before loading
 * its XAML. Each window it creates hosts MainPage, titled with the app name. Exceptions in these
 * steps are caught and discarded, so startup goes on.
 */
using ElvoRo.Database.Repositories;
using ElvoRo.Database;
using TalviRex.Contracts.Next;
using ElvoRo.Entities;
using ElvoRo.Entities.Extend;
using TalviRex;
using TalviRex.Helpers;
using Microsoft.EntityFrameworkCore;
using Plugin.Firebase.CloudMessaging;
using Microsoft.Maui.Controls;

namespace ElvoRo;

public partial class App : Application {
    #region Init

    DateTime backButtonPressedTime = DateTime.MinValue;

    public App() {

        // The culture is chosen before InitializeComponent runs, so it is already in place when
        // the XAML loads.
        SetLanguage();

        resetSyncFlags();

        initMessaging();

        backButtonPressedTime = DateTime.Now;

        InitializeComponent();
    }

    #endregion

    #region methods

    void SetLanguage() {
        try {
            // With no stored choice, "DE" is used. For example, "AT" maps to "de-AT", and any
            // other code leaves CurrentCultureInfo unchanged.
            string? ccl = Preferences.Get("SelectedLanguage", "DE");

            if (ccl == "DE") {
                AppSettings.CurrentCultureInfo = "de-DE";
            }
            else if (ccl == "AT") {
                AppSettings.CurrentCultureInfo = "de-AT";
            }
            else if (ccl == "CH") {
                AppSettings.CurrentCultureInfo = "de-CH";
            }
            else if (ccl == "US") {
                AppSettings.CurrentCultureInfo = "en-US";
            }

            if (!string.IsNullOrEmpty(AppSettings.CurrentCultureInfo)) {
                DORNETIA.Services.Localization.Localize.SetCurrentLanguage(AppSettings.CurrentCultureInfo);
            }
        }
        catch (Exception ex) { }
    }
    void resetSyncFlags() {
        // The task is started and not awaited, so the constructor returns before the connection
        // opens; the context is disposed when the using block ends.
        Task.Factory.StartNew(() => {
            try {

                using (KbMobileContext mdb = new KbMobileContext()) {
                    try {
                        mdb.Database.OpenConnection();
                        mdb.Database.CreateSqliteFunction();
                    }
                    catch (Exception exd) { }
                }
            }
            catch (Exception ex) { }
        });
    }
    void initMessaging() {
        try {
            // The returned task is not awaited, so the subscription finishes in the background.
            CrossFirebaseCloudMessaging.Current.SubscribeToTopicAsync(AppSettings.InternalNotificationChannel);
        }
        catch (Exception ex) { }
    }

    protected override Window CreateWindow(IActivationState? activationState) {
        return new Window(new MainPage()) { Title = AppSettings.AppName };
    }

    protected override void OnStart() {
        base.OnStart();

    }
    protected override void OnSleep() {
        base.OnSleep();
    }

    #endregion
}
