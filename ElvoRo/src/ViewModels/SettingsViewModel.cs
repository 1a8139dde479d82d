/*
 * Backs the settings screen: the save-PIN switch, language choice, PIN change navigation and
 * pausing of push notifications. Initialize must run before the pause command, since it loads the
 * device id sent to the server and the permission flag that decides the status text. A chosen
 * pause option flows from an action sheet through Convert into a date. That date is shown via
 * ConvertPauseIntilToText, written to secure storage as text and then sent through the REST
 * client. Server errors are only logged, so local state can differ from the server's.
 */
using System.Windows.Input;
using ElvoRo.Entities;
using ElvoRo.Interfaces;
using ElvoRo.Models;
using ElvoRo.Resources;
using ElvoRo.Services;
using ElvoRo.Services.Core;
using ElvoRo.Utils;
using TalviRex.Contracts.Next.Dtos;
using TalviRex.Contracts.Next.Interfaces;
using Microsoft.Extensions.Logging;
using Microsoft.Maui.ApplicationModel;

namespace ElvoRo.ViewModels;

public class SettingsViewModel : ViewModelBase
{
    /// <summary>
    /// Secure-storage key for the pause date; its value is the enum type's name.
    /// </summary>
    public static readonly string PauseNotificationUntilKey = $"{nameof(PauseNotificationUntil)}";

    private readonly ILoginService _loginService;
    private readonly ILocalisationService _localisationService;
    private readonly IPermissionService _permissionService;
    private readonly ISecureStorage _secureStorage;
    private readonly IDeviceService _deviceService;
    private readonly ICustomerRestClientV2 _restClient;
    private bool _isSavePinChecked;
    /// <summary>
    /// Loaded in Initialize and sent with every pause and activate request; Guid.Empty until then.
    /// </summary>
    private Guid _deviceId;

    public SettingsViewModel(
        ParamContainer paramContainer,
        ILoginService loginService,
        ILocalisationService localisationService,
        IPermissionService permissionService,
        ISecureStorage secureStorage,
        ICustomerRestClientV2 restClient,
        IDeviceService deviceService)
        : base(paramContainer)
    {
        HeaderImage = "header_settings.jpg";
        Title = Labels.Settings;
        _loginService = loginService;
        _localisationService = localisationService;
        _permissionService = permissionService;
        _secureStorage = secureStorage;
        _restClient = restClient;
        _deviceService = deviceService;
        ChangePinCommand = new Command(async () => await ChangePinAsync());
        ConfigurePauseNotificationCommand = new Command(async () => await DisplayPauseNotificationDialogAsync());
    }

    public override async Task Initialize()
    {
        // Order matters: later server calls need the device id, and the permission result must be
        // known before the stored pause date is turned into status text.
        IsSavePinChecked = await _loginService.GetSavePinCheckedAsync();
        _deviceId = await _deviceService.GetDeviceId();
        await InitialisePauseNotificationAsync();
    }

    private async Task InitialisePauseNotificationAsync()
    {
        _isPushNotificationEnabled = await TryAskUserForPushNotificationPermission();
        await InitializePauseNotificationStatusUIFromStorageAsync();
    }

    public bool IsSavePinChecked
    {
        get => _isSavePinChecked;
        // SetProperty is given a callback that persists the new value through the login service.
        set => SetProperty(ref _isSavePinChecked, value, nameof(IsSavePinChecked), async () => await _loginService.PersistSavePinCheckedAsync(value));
    }

    public bool IsLanguageChoiceVisible => _localisationService.IsLanguageChoiceAvailable;

    public List<string> Languages => _localisationService.AvailableCultures.Select(x => x.NativeName).ToList();

    public string SelectedLanguage
    {
        get => _localisationService.CurrentCulture.NativeName;
        set
        {
            // Cultures are matched by native display name. A pick with the same two-letter
            // language as the current culture changes nothing, even if the region differs.
            var culture = _localisationService.AvailableCultures.FirstOrDefault(x => x.NativeName == value);
            if (culture != null && culture.TwoLetterISOLanguageName != _localisationService.CurrentCulture.TwoLetterISOLanguageName)
            {
                _localisationService.CurrentCulture = culture;

                // Sprache verzögert auf dem UI-Thread umschalten.
                // Hintergrund: Es wird in der überschriebenen
                // OnAppearing-Methode die aufrufende View
                // nach erfolgreicher Logik geschlossen;
                // verursacht hiermit den Fehler:
                // "'Nested navigations are not supported.."
                Application.Current!.Dispatcher.Dispatch(() =>
                {
                    OnPropertyChanged(nameof(SelectedLanguage));
                    // Replacing MainPage with a new shell creates the UI anew after the culture
                    // switch.
                    Application.Current!.MainPage = new AppShell();
                });
            }
        }
    }

    public ICommand ChangePinCommand { get; }

    public ICommand ConfigurePauseNotificationCommand { get; }

    private string _pauseStatus = Labels.PushNotificationInactive;

    public string PauseStatus
    {
        get => _pauseStatus;
        set => SetProperty(ref _pauseStatus, value);
    }

    public DateTime? PauseUntil { get; set; }
    /// <summary>
    /// Hidden when the customization service reports the app as read-only.
    /// </summary>
    public bool IsSetPauseNotificationVisible => !_customizationService.IsAppReadonly;

    private async Task ChangePinAsync()
    {
#pragma warning disable RS0030 // Die verbotene Members darf nicht verwendet werden.
        await Shell.Current.GoToAsync(nameof(Views.PinAendernPage));
#pragma warning restore RS0030 // Die verbotene Members darf nicht verwendet werden.
    }

    private async Task<bool> TryAskUserForPushNotificationPermission()
    {
        // Short-circuits, so the user is asked only when the permission check returns false.
        return await _permissionService.CheckPushNotificationAsync() || await _permissionService.AskUserForPushNotificationAsync();
    }

    private async Task DisplayPauseNotificationDialogAsync()
    {
        _isPushNotificationEnabled = await TryAskUserForPushNotificationPermission();
        // Without permission the user is alerted and sent to the system settings, and nothing else
        // changes.
        if (!_isPushNotificationEnabled)
        {
            await _alertService.DisplayAlertAsync("Benachrichtigungen erforderlich", "Bitte aktivieren Sie Benachrichtigungen in den Einstellungen, um diese Funktion zu nutzen.", "OK");
            AppInfo.ShowSettingsUI();
            return;
        }

        var dialogResult = await DisplayDialogPauseUntil();
        if (dialogResult == PauseNotificationUntil.Cancel) return;

        // The status text is updated first, then local storage, then the server, so the screen and
        // the stored value change even if the server call fails.
        PauseUntil = Convert(dialogResult);
        UpdatePauseNotificationStatusInUI(PauseUntil);
        await SavePauseNotificationLocalAsync(PauseUntil);
        await SavePauseNotificationInServerAsync(dialogResult, PauseUntil);
    }

    /// <summary>
    /// The action sheet returns the tapped label, which ConvertToEnum maps back by display name;
    /// Cancel is the sheet's cancel button, and no destructive button is passed.
    /// </summary>
    private async Task<PauseNotificationUntil> DisplayDialogPauseUntil() => ConvertToEnum(await _alertService.DisplayActionSheetAsync(Labels.PushNotifications, PauseNotificationUntil.Cancel.GetDisplayName(),
            null,
            PauseNotificationUntil.Active.GetDisplayName(),
            PauseNotificationUntil.Today.GetDisplayName(),
            PauseNotificationUntil.OneWeek.GetDisplayName(),
            PauseNotificationUntil.TwoWeek.GetDisplayName(),
            PauseNotificationUntil.ThreeWeek.GetDisplayName(),
            PauseNotificationUntil.FourWeek.GetDisplayName()));

    private async Task SavePauseNotificationInServerAsync(PauseNotificationUntil dialogResultAsEnum, DateTime? pauseNotificationTill)
    {
        // Active clears the pause on the server. Today through FourWeek get a date from Convert,
        // so the null-forgiving Value holds for them.
        if (dialogResultAsEnum == PauseNotificationUntil.Active)
        {
            await ActivateNotification();
            return;
        }

        await UpdatePauseNotificationInServer(pauseNotificationTill!.Value);
    }

    /// <summary>
    /// Null is stored as an empty string, which fails TryParse when read back and so comes back as
    /// null, meaning not paused. The date is written and parsed in the current culture's format.
    /// </summary>
    private async Task SavePauseNotificationLocalAsync(DateTime? pauseNotificationTill) => await _secureStorage.SetAsync(PauseNotificationUntilKey, pauseNotificationTill?.ToString() ?? string.Empty);

    private async Task<DateTime?> ReadPauseNotificationLocalAsync()
    {
        if (DateTime.TryParse(await _secureStorage.GetAsync(PauseNotificationUntilKey), out var result))
        {
            return result;
        }

        return null;
    }

    /// <summary>
    /// The week options add days to the current UTC time; FourWeek adds one calendar month instead,
    /// so from 31 January it ends on the last day of February. Today passes the start of the
    /// current UTC day through TimeHelper. Active, Cancel and any other value give null.
    /// </summary>
    public static DateTime? Convert(PauseNotificationUntil pauseNotificationDelay)
    {
        return pauseNotificationDelay switch
        {
            PauseNotificationUntil.Today => TimeHelper.ConvertToGermanTimeZone(DateTime.UtcNow.Date),
            PauseNotificationUntil.OneWeek => DateTime.UtcNow.AddDays(7),
            PauseNotificationUntil.TwoWeek => DateTime.UtcNow.AddDays(14),
            PauseNotificationUntil.ThreeWeek => DateTime.UtcNow.AddDays(21),
            PauseNotificationUntil.FourWeek => DateTime.UtcNow.AddMonths(1),
            _ => null
        };
    }

    /// <summary>
    /// When no display name matches, FirstOrDefault returns default(PauseNotificationUntil).
    /// </summary>
    public static PauseNotificationUntil ConvertToEnum(string value) => Enum.GetValues(typeof(PauseNotificationUntil)).Cast<PauseNotificationUntil>().FirstOrDefault(e => e.GetDisplayName() == value);

    private bool _isPushNotificationEnabled;

    private async Task InitializePauseNotificationStatusUIFromStorageAsync() => UpdatePauseNotificationStatusInUI(await ReadPauseNotificationLocalAsync());

    private void UpdatePauseNotificationStatusInUI(DateTime? pauseNotificationUntil) => PauseStatus = ConvertPauseIntilToText(pauseNotificationUntil, _isPushNotificationEnabled);

    /// <summary>
    /// Without permission the status is inactive, and with no date it is active. A date on or after
    /// today's UTC date reads as "today" when its short date text equals today's, and otherwise as
    /// paused until that date. An earlier date counts as expired and reads as active; for example,
    /// a date seven days ahead yields the PauseNotificationUntil text with that date filled in.
    /// </summary>
    public static string ConvertPauseIntilToText(DateTime? pauseUntil, bool isPauseNotificationEnabled)
    {
        if (!isPauseNotificationEnabled) return Labels.PushNotificationInactive;
        if (pauseUntil == null) return Labels.PushNotificationActive;

        var pauseUntilAsShortString = pauseUntil.Value.ToShortDateString();
        if (pauseUntil.Value >= DateTime.UtcNow.Date)
        {
            if (pauseUntilAsShortString == DateTime.UtcNow.ToShortDateString()) return Labels.PauseNotificationStatus_Today;

            return string.Format(Labels.PauseNotificationUntil, pauseUntilAsShortString);
        }

        return Labels.PushNotificationActive;
    }

    private async Task ActivateNotification()
    {
        try
        {
            // Errors are logged and swallowed, so the local state set beforehand stays even when
            // the server wasn't updated.
            await _restClient.ActivateNotification(_deviceId);
        }
        catch (Exception ex)
        {
            _logger?.LogError(ex, "Fehler in Call ActivateNotification RestAPI");
        }
    }

    private async Task UpdatePauseNotificationInServer(DateTime newDate)
    {
        try
        {
            var pauseNotificationDeviceRequest = new PauseNotificationDeviceRequestV1ApiDTO
            {
                PauseNotificationTill = newDate.ToUniversalTime(),
                DeviceId = _deviceId,
            };
            await _restClient.PauseNotification(pauseNotificationDeviceRequest);
        }
        catch (Exception ex)
        {
            _logger?.LogError(ex, "Fehler in Call PauseNotification RestAPI");
        }
    }
}
