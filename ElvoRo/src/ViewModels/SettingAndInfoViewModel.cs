/*
 * Backs the settings and info page: static labels and version text, navigation to the settings,
 * imprint, privacy and licenses pages, and a test area shown on any backend other than Production.
 * The log level selection is hidden in two steps: repeated taps reveal an unlock field, and typing
 * a number derived from the current German time reveals the radio buttons. Each radio-button
 * property applies its level to the logging service when it turns true. Initialize also starts an
 * update check without awaiting it.
 */
using System.Windows.Input;
using ElvoRo.Resources;
using ElvoRo.Utils;
using Microsoft.Maui.Controls;
using ElvoRo.Services.Core;
using ElvoRo.Interfaces;
using Microsoft.Extensions.Logging;
using static Microsoft.Extensions.Logging.LogLevel;
using ElvoRo.AppVersionManagement;

namespace ElvoRo.ViewModels;

public class SettingAndInfoViewModel : ViewModelBase
{
    private string? _privacy;
    private string? _imprint;
    private string? _settings;
    private string? _thirdPartyLicenses;
    private string? _appVersion;
    private bool _isLogError;
    private bool _isLogDebug;
    private bool _isLogTrace;
    private bool _isUnlockLogLevelVisible = false;
    private bool _isLogLevelVisible = false;
    /// <summary>
    /// Counts down on each DisplayLogLevel call; the fifth call reaches zero and shows the unlock
    /// field.
    /// </summary>
    private int _countOfClickRemaingForDisplayingLogLevelField = 5;
    private string? _unlockLevelDigit;
    private readonly ILoggingService _loggingService;
    private readonly IUpdateService _updateService;
    private readonly IBackendKindService _backendKindService;

    public SettingAndInfoViewModel(
        ParamContainer paramContainer, 
        ILoggingService loggingService, 
        IUpdateService updateService,
        IBackendKindService backendKindService) 
        : base(paramContainer)
    {
        HeaderImage = "header_settings.jpg";
        Title = Labels.SettingsAndInfo;
        _loggingService = loggingService;
        _backendKindService = backendKindService;
        _updateService = updateService;

        OpenSettingsCommand = new Command(async () => await OpenSettingsAsync());
        OpenImprintCommand = new Command(async () => await OpenImprintAsync());
        OpenPrivacyCommand = new Command(async () => await OpenPrivacyAsync());
        OpenThirdPartyLicensesCommand = new Command(async () => await OpenThirdPartyLicensesAsync());
        DisplayLogLevelCommand = new Command(DisplayLogLevel);
        // Bound straight to the logging service method, with no alert, unlike the exception
        // command.
        GenerateCrachCommand = new Command(_loggingService.GenerateCrach);
        GenerateExceptionCommand = new Command(GenerateException);

        // In the Debug case this goes through the setter, which reapplies Debug as the level;
        // Initialize later selects the matching radio button again.
        IsLogDebug = LoggingService.LogLevel == Debug;
    }

    public override Task Initialize()
    {
        Settings = Labels.Settings;
        Imprint = Labels.Imprint;
        Privacy = Labels.Privacy;
        ThirdPartyLicenses = Labels.ThirdPartyLicenses;
        AppVersion = $"{Labels.AppVersion}: {AppInfo.Current.VersionString} Build {AppInfo.Current.BuildString}";

        InitializeLogLevel();

        // The store lookup runs in the background; a newer version replaces the page.
        _ = _updateService.CheckAppUpdateAsync();

        return Task.CompletedTask;
    }

    /// <summary>
    /// Chooses the radio button for the current level, so Error stands for every level other than
    /// Trace and Debug.
    /// </summary>
    private void InitializeLogLevel()
    {
        switch (LoggingService.LogLevel)
        {
        case LogLevel.Trace:
            // The field is set directly and the change raised by hand, bypassing the setter, so
            // opening the page neither calls SetShouldTrace again nor shows the restart alert.
            _isLogTrace = true;
            OnPropertyChanged(nameof(IsLogTrace));
            break;
        case LogLevel.Debug:
            IsLogDebug = true;
            break;
        default:
            IsLogError = true;
            break;
        }
    }

    public ICommand DisplayLogLevelCommand { get; }
    public ICommand OpenSettingsCommand { get; }
    public ICommand OpenImprintCommand { get; }
    public ICommand OpenPrivacyCommand { get; }
    public ICommand OpenThirdPartyLicensesCommand { get; }
    public ICommand GenerateCrachCommand { get; }
    public ICommand GenerateExceptionCommand { get; }

    public string? Settings
    {
        get => _settings;
        set => SetProperty(ref _settings, value);
    }

    public string? Imprint
    {
        get => _imprint;
        set => SetProperty(ref _imprint, value);
    }

    public string? Privacy
    {
        get => _privacy;
        set => SetProperty(ref _privacy, value);
    }

    public string? ThirdPartyLicenses
    {
        get => _thirdPartyLicenses;
        set => SetProperty(ref _thirdPartyLicenses, value);
    }

    public string? AppVersion
    {
        get => _appVersion;
        set => SetProperty(ref _appVersion, value);
    }

    public string? UnlockLevelDigit
    {
        get => _unlockLevelDigit;

        // Every edit triggers the unlock check.
        set => SetProperty(ref _unlockLevelDigit, value, onChanged: TryDisplayLogLevel);
    }

    /// <summary>
    /// True for every backend kind except Production.
    /// </summary>
    public bool IsTestAreaVisible => BackendKind.Production != _backendKindService.BackendKind;

    public bool IsUnlockLogLevelVisible
    {
        get => _isUnlockLogLevelVisible;
        set => SetProperty(ref _isUnlockLogLevelVisible, value);
    }

    public bool IsLogLevelVisible
    {
        get => _isLogLevelVisible;
        set => SetProperty(ref _isLogLevelVisible, value);
    }

    /// <summary>
    /// Whether the log level radio buttons are enabled comes from the cloud-logging decision of the
    /// app builder helper.
    /// </summary>
    public bool IsLogLevelEnabled => MauiAppBuilderHelper.ShouldLogInCloud();

    #region LogLevel RadioButtons

    public bool IsLogError
    {
        get => _isLogError;
        set
        {
            // Acts only when the value actually changes and becomes true; deselecting changes
            // nothing in the logging setup.
            if (SetProperty(ref _isLogError, value))
            {
                if (value)
                {
                    LoggingCacheService.SetShouldTrace(false);
                    LoggingService.LogLevel = Error;
                }
            }
        }
    }

    public bool IsLogDebug
    {
        get => _isLogDebug;
        set
        {
            if (SetProperty(ref _isLogDebug, value))
            {
                if (value)
                {
                    LoggingCacheService.SetShouldTrace(false);
                    LoggingService.LogLevel = Debug;
                }
            }
        }
    }

    public bool IsLogTrace
    {
        get => _isLogTrace;
        set
        {
            if (SetProperty(ref _isLogTrace, value))
            {
                // Unlike the other two buttons, the trace flag follows the value in both
                // directions, so deselecting Trace also turns tracing off.
                LoggingCacheService.SetShouldTrace(value);

                if (value)
                {
                    LoggingService.LogLevel = Trace;
                    _alertService.DisplayAlert("Trace", "Das LogLevel Trace wird bei dem nächhsten App-Neustart aktiviert.", "OK");
                }
            }
        }
    }

    #endregion

    private void TryDisplayLogLevel()
    {
        try
        {
            // Non-numeric input is ignored, and a wrong number leaves both fields as they are.
            if (int.TryParse(UnlockLevelDigit, out var digit) && CheckDigit(digit))
            {
                IsUnlockLogLevelVisible = false;
                IsLogLevelVisible = true;
            }
        }
        catch
        {
            // Do nothing
        }
    }

    public static bool CheckDigit(int digit)
    {
        var time = TimeHelper.ConvertToGermanTimeZone(DateTime.Now);

        // The expected number is month plus day plus hour in German time; for example 14 March at
        // 9 o'clock gives 3 + 14 + 9 = 26.
        return digit == time.Month + time.Day + time.Hour;
    }

    private async Task OpenPrivacyAsync()
    {
        await Shell.Current.GoToAsync("DatenschutzPage");
    }

    private async Task OpenSettingsAsync()
    {
        await Shell.Current.GoToAsync("SettingsPage");
    }

    private async Task OpenImprintAsync()
    {
        await Shell.Current.GoToAsync("ImpressumPage");
    }

    private async Task OpenThirdPartyLicensesAsync()
    {
        await Shell.Current.GoToAsync("ThirdPartyLicensesPage");
    }

    private void DisplayLogLevel()
    {
        // Pre-decrement: starting from 5 the value reaches 0 on the fifth call; later calls keep
        // it at or below zero and set the flag again.
        if (--_countOfClickRemaingForDisplayingLogLevelField <= 0)
        {
            IsUnlockLogLevelVisible = true;
        }
    }

    private void GenerateException()
    {
        _loggingService.GenerateException();

        // The confirmation is shown after the service call returns.
        _alertService.DisplayAlert("Ausnahme generieren", "Ein Fehler wurde zum Testen gesendet!", "Ok");
    }
}
