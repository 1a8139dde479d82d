/*
 * Registers a device in two stages: a scanned QR code is classified as V1 or V2, which initializes
 * version-specific services and creates the registration service, and the view switches from the
 * scanner to PIN entry. When the overridden PIN action runs, it decodes the registration with the
 * PIN, checks the server, deletes the local database and logs in again, registers and synchronizes
 * the device, saves device info, and replaces the main page with the app shell. The helpers for
 * decoding, the server check, the database and device registration each show their own alert and
 * rethrow, so a failure there stops the sequence and resets the PIN. Saving device info only logs
 * its errors.
 */
using System.Windows.Input;
using ElvoRo.BusinessException;
using ElvoRo.Utils;
using ElvoRo.Resources;
using ElvoRo.Models;
using ElvoRo.Services;
using ElvoRo.Interfaces;
using Microsoft.Maui.Controls;
using System;
using ElvoRo.Services.Core;
using Common.Interfaces;
using Microsoft.Extensions.Logging;
using static Microsoft.Extensions.Logging.LogLevel;
using System.Collections.Generic;
using TalviRex.Contracts.Next.REST;
using static ElvoRo.Services.Core.CustomizationService;
using static ElvoRo.Services.Core.AlertService;

namespace ElvoRo.ViewModels;

public class RegisterUserViewModel : LoginViewModel
{
    /// <summary>
    /// Starts true so the scanner is detecting as soon as the page opens; it is turned off while a
    /// scan result is being handled.
    /// </summary>
    private bool _isDetecting = true;
    private bool _isPinVisible = false;
    /// <summary>
    /// Stays unset until ExtractQrCode accepts a code, so the PIN action and its helpers depend on
    /// a successful scan having happened first.
    /// </summary>
    private IRegistrationService _registrationService = null!;
    private readonly Func<IRegistrationService> _registrationServiceFactory;
    private readonly Func<IDatabaseService> _databaseServiceFactory;

    /// <summary>
    /// Holds the raw QR text once its version is recognized; it is later decoded together with the
    /// entered PIN.
    /// </summary>
    private string _qrCode = "";

    public override Task Initialize()
    {
        return Task.CompletedTask;
    }

    /// <summary>
    /// Returns this same instance, typed as its base class.
    /// </summary>
    public LoginViewModel LoginViewModel => this;

    public override bool IsPinDigit1Visible 
    { 
        get => base.IsPinDigit1Visible;
        set => base.IsPinDigit1Visible = value;
    }

    public override bool IsPinDigit2Visible
    {
        get => base.IsPinDigit2Visible;
        set => base.IsPinDigit2Visible = value;
    }

    public override bool IsPinDigit3Visible
    {
        get => base.IsPinDigit3Visible;
        set => base.IsPinDigit3Visible = value;
    }

    public override bool IsPinDigit4Visible
    {
        get => base.IsPinDigit4Visible;
        set => base.IsPinDigit4Visible = value;
    }

    /// <summary>
    /// Besides storing the factories, it hides the shell menu and toolbar so registration runs
    /// outside the normal app navigation.
    /// </summary>
    public RegisterUserViewModel(
        ParamContainer paramContainer, 
        ILoginService loginService,
        Func<IRegistrationService> registrationServiceFactory,
        Func<IDatabaseService> databaseServiceFactory) 
        : base(paramContainer, loginService)
    {
        _registrationServiceFactory = registrationServiceFactory;
        _databaseServiceFactory = databaseServiceFactory;
        HeaderImage = "header_anmeldung.jpg";
        Title = Labels.Registration;
        IsShellMenuVisible = false;
        IsShellToolbarVisible = false;
    }

    public string PleaseScanQRCode => _customizationService.PleaseScanQRCode;
    public string EnterTheReceivedPIN => _customizationService.EnterTheReceivedPIN;

    public bool IsDetecting
    {
        get => _isDetecting;
        set => SetProperty(ref _isDetecting, value);
    }

    public bool IsPinVisible
    {
        get => _isPinVisible;
        set => SetProperty(ref _isPinVisible, value);
    }

    public bool IsPinDigit1sible
    {
        get => _isPinVisible;
        set => SetProperty(ref _isPinVisible, value);
    }

    /// <summary>
    /// Derived from the PIN flag and raising no notification of its own, so code that changes
    /// IsPinVisible raises the change for this property by hand.
    /// </summary>
    public bool IsScannerVisible => !_isPinVisible;

    /// <summary>
    /// Switches to PIN entry before the code is checked and switches back to scanning if the check
    /// fails; IsBusy is cleared in the finally block even if the check throws.
    /// </summary>
    public void ReadScanResult(string qrCode)
    {
        try
        {
            IsBusy = true;
            IsDetecting = false;
            IsPinVisible = true;
            OnPropertyChanged(nameof(IsScannerVisible));
            
            // An unrecognized code restores the initial state: detecting on, PIN hidden, scanner
            // shown.
            if (!ExtractQrCode(qrCode))
            {
                IsDetecting = true;
                IsPinVisible = false;
                OnPropertyChanged(nameof(IsScannerVisible));
            }
        }
        finally
        {
            IsBusy = false;
        }
    }

    /// <summary>
    /// Returns false after logging and alerting when the version cannot be determined; otherwise
    /// stores the code and prepares the services for that version.
    /// </summary>
    private bool ExtractQrCode(string qrCode)
    {
        var version = GetAppVersionFromQrCode(qrCode);

        if (version == AppVersionManagement.AppVersion.Unknow)
        {
            _logger?.LogInformation("Qr-Code nicht Valid. Version nicht lesebar.");

            _alertService.DisplayAlert(Labels.UserRegistration, Labels.QrCodeError, "OK");
            return false;
        }

        _qrCode = qrCode;
        // Version-specific initialization runs before the factory is invoked, so the registration
        // service is only obtained after it.
        App.InitializeLazySingletonServicesByVersion(version);

        _registrationService = _registrationServiceFactory();
        
        return true;
    }

    /// <summary>
    /// The V2 prefix is tested first, so a code matching both checks counts as V2; a code that only
    /// starts with the V1 literal is V1, and anything else is Unknow.
    /// </summary>
    public static AppVersionManagement.AppVersion GetAppVersionFromQrCode(string qrCode)
    {
        var isV2 = RegistrationServiceV2.DoesQrCodeStartWithPrefixV2(qrCode);
        
        if (isV2)
        {
            return AppVersionManagement.AppVersion.V2;
        }

        var isV1 = qrCode.StartsWith("ipnqrcode");

        if (isV1)
        {
            return AppVersionManagement.AppVersion.V1;
        }

        return AppVersionManagement.AppVersion.Unknow;
    }

    

    /// <summary>
    /// The order matters: the registration is decoded with the PIN before the database is touched,
    /// so a wrong PIN or a bad code leaves local data alone, and the database is recreated and
    /// logged into before the device is registered and synchronized through it.
    /// </summary>
    protected override async Task CheckPinAndExecuteActionAsync()
    {
        try
        {
            await DisplayAwaiterAsync();
            // The whole sequence runs on a worker thread; the main page is only replaced after it
            // has finished without throwing.
            await Task.Run(async () =>
            {
                var registration = await GetRegistrationFromQrCode();
                _logger?.LogDebug("REGISTER USER: Registration extracted from QR-Code.");

                await CheckServerAvailaibility();
                _logger?.LogDebug("REGISTER USER: Server available.");

                await RecreateDatabase();
                _logger?.LogDebug("REGISTER USER: Database created.");

                await RegisterDeviceByServerAsync(registration);
                _logger?.LogDebug("REGISTER USER: Device registred.");

                await _registrationService.SynchronizeDataAsync();
                _logger?.LogDebug("REGISTER USER: Device synchronized.");

                await SaveDeviceInfoAsync();
                _logger?.LogDebug("REGISTER USER: Start App...");
            });
            
            Application.Current!.MainPage = new AppShell();
        }
        catch
        {
            // The helpers have already shown their alerts, so the only extra handling is clearing
            // the PIN for another try; the page stays open.
            ResetPin();
        }
        finally
        {
            // Runs on success and failure alike, so the waiting indicator never stays visible.
            HideAwaiter();
        }
    }

    /// <summary>
    /// Deletes the existing database and then logs in with the entered PIN and the save-PIN choice;
    /// any failure is logged, alerted and rethrown.
    /// </summary>
    private async Task RecreateDatabase()
    {
        try
        {
            await _databaseServiceFactory().DeleteDatabaseAsync();
            await _loginService.TryLoginAsync(_pin, IsSavePinChecked);
        }
        catch (Exception exception)
        {
            _logger?.LogError(exception, "Fehler bei der Datenbank-Initialisierung.");

            _alertService.DisplayAlert(Labels.UserRegistration, Labels.ErrorDatabaseInitialization, "OK");
            throw;
        }
    }

    /// <summary>
    /// Catch order matters: the specific exceptions are matched first, and any other exception
    /// falls through to the last handler, which reports an invalid PIN.
    /// </summary>
    private async Task<Registration> GetRegistrationFromQrCode()
    {
        try
        {
            return await _registrationService.GetRegistrationFromQrCodeAsync(_qrCode, _pin);
        }
        catch (KeyNotFoundException exception) // Key nicht in KeyVault gefunden
        {
            _logger?.LogError(exception, "RSA Key aus dem KeyVault nicht gefunden.");

            _alertService.DisplayAlert(Labels.UserRegistration, Labels.UserAccountNotFound, "OK");
            throw;
        }
        catch (WrongQrCodeException) // Qr-Code für die V2 nicht valid
        {
            _logger?.LogError("Qr-Code für V2 nicht Valid.");

            _alertService.DisplayAlert(Labels.UserRegistration, Labels.QrCodeError, "OK");
            throw;
        }
        catch (FormatException) // Qr-Code für die V1 nicht valid
        {
            _logger?.LogError("Qr-Code für V1 nicht Valid.");

            _alertService.DisplayAlert(Labels.UserRegistration, Labels.QrCodeError, "OK");
            throw;
        }
        catch (WrongPinException exception) // PIN für Qr-Code V2 ist falsch
        {
            _logger?.LogError(exception, "PIN für Qr-Code V2 nicht Valid.");

            _alertService.DisplayAlert(Labels.UserRegistration, Labels.InvalidPIN, "OK");
            throw;
        }
        catch (Exception exception) // PIN für Qr-Code V1 ist falsch
        {
            _logger?.LogError(exception, "PIN für Qr-Code V1 nicht Valid.");

            _alertService.DisplayAlert(Labels.UserRegistration, Labels.InvalidPIN, "OK");
            throw;
        }
    }

    private async Task CheckServerAvailaibility()
    {
        try
        {
            await _registrationService.CheckServerAvailabilityAsync();
        }
        catch (Exception exception)
        {
            // Logs the REST base URL with the error so the unreachable server can be identified.
            _logger?.LogError(exception, "ServerUnavailable. {uri}", RestClientBase.BaseUrl);

            _alertService.DisplayAlert(Labels.UserRegistration, Labels.ServerUnavailable, "OK");
            throw;
        }
    }

    /// <summary>
    /// Changes are saved only after the server call succeeds, and the device is marked as
    /// registered only after the save.
    /// </summary>
    private async Task RegisterDeviceByServerAsync(Registration registration)
    {
        try
        {
            using var unitOfWork = _unitOfWorkFactory();
            await _registrationService.RegisterDeviceByServerAsync(unitOfWork, registration);
            await unitOfWork.SaveChangesAsync();
            
            RegistrationHelper.SetDeviceRegistrated();
        }
        catch (Exception exception)
        {
            // A message starting with "Gone: Benutzer" and ending with "ist deaktiviert!" marks a
            // deactivated account, which is handled apart from other errors and not logged as an
            // error.
            var isServer410Exception = exception.Message.StartsWith("Gone: Benutzer")
            && exception.Message.EndsWith("ist deaktiviert!");
                
            // User wurde auf dem Server gelöscht
            if (isServer410Exception)
            {
                // Switches the app to read-only before the deleted-account alert is shown and the
                // exception is rethrown.
                _customizationService.IsAppReadonly = true;
                _alertService.DisplayAlert(Labels.DeletedAccountTitle, Labels.DeletedAccountByRegistrationMessage, "OK");
                throw;
            }

            _logger?.LogError(exception, "Fehler bei der Benutzer-Registrierung zu SyncServer.");

            _alertService.DisplayAlert(Labels.UserRegistration, Labels.UserRegistrationError, "OK");
            throw;
        }
    }

    /// <summary>
    /// Errors are logged but not rethrown, so a failure here does not stop the app shell from
    /// starting.
    /// </summary>
    private async Task SaveDeviceInfoAsync()
    {
        try
        {
            using var unitOfWork = _unitOfWorkFactory();
            await _registrationService.AgreePolicyAndSaveDeviceAsync(unitOfWork);
            await unitOfWork.SaveChangesAsync();
        }
        catch (Exception exception)
        {
            _logger?.LogError(exception, "Fehler bei SaveDeviceInfoAsync.");
        }
    }
}
