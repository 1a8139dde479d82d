/*
 * Lets the user change the PIN that serves as the database password. OldPin and NewPin hold the
 * two entries, each cut to four characters, and ConfirmCommand runs TryChangePinAsync, which asks
 * the database service to switch passwords and then either navigates home or shows an alert. Both
 * fields are cleared after every attempt.
 */
using ElvoRo.Interfaces;
using ElvoRo.Resources;
using ElvoRo.Utils;
using Microsoft.Extensions.Logging;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using System.Windows.Input;
using ElvoRo.Views;
using ElvoRo.Services.Core;
using Microsoft.Maui.Storage;

namespace ElvoRo.ViewModels;

public class PinAendernViewModel : ViewModelBase
{
    private readonly Func<IDatabaseService> _databaseService;
    private string _oldpin;
    private string _newpin;

    public PinAendernViewModel(ParamContainer paramContainer, Func<IDatabaseService> databaseService)
        : base(paramContainer)
    {
        _databaseService = databaseService;

        ConfirmCommand = new Command(async () => await TryChangePinAsync());
        HeaderImage = "header_settings.jpg";
        Title = Labels.ChangePIN;
    }
    public ICommand ConfirmCommand { get; }

    public override Task Initialize()
    {
        return Task.CompletedTask;
    }

    public string OldPin
    {
        get { return _oldpin; }
        set
        {
            // Longer input is cut to its first four characters, so "12345" is stored as "1234";
            // NewPin follows the same rule.
            if (value.Length > 4) value = value.Substring(0, 4);

            SetProperty(ref _oldpin, value);
        }
    }

    public string NewPin
    {
        get { return _newpin; }
        set
        {
            if (value.Length > 4) value = value.Substring(0, 4);

            SetProperty(ref _newpin, value);
        }
    }

    private async Task TryChangePinAsync()
    {
        try
        {
            await DisplayAwaiterAsync();

            // A false result means the change was refused and leads to the wrong-input alert; an
            // exception leads to the server-unavailable alert instead.
            bool status = await _databaseService().ChangeDatabasePasswordAsync(OldPin, NewPin);

            if (status)
            {
                // A saved PIN follows the change, so the next start still unlocks by itself.
                if (await SecureStorageService.GetBoolAsync(LoginService._secureStoragePinCheckBoxState))
                    await SecureStorage.SetAsync(LoginService._secureStoragePinKey, NewPin);

                // Navigation home is queued on the main thread, and the finally block runs after
                // this return without waiting for it.
                MainThread.BeginInvokeOnMainThread(async () =>
                {
                    await Shell.Current.GoToAsync($"{nameof(HomePage)}");
                });

                return;
            }

            _alertService.
                    DisplayAlert(Labels.Wronginput,
                    Labels.InvalidPIN + Environment.NewLine + Labels.RepeatTheProcess, "OK");
        }
        catch (Exception ex)
        {
            _logger?.LogError(ex, "Fehler bei der PINÄndern.");
            _alertService.
                    DisplayAlert(Labels.UserPINChange,
                    Labels.ServerUnavailable, "OK");
        }
        finally
        {
            // Clearing runs after success, refusal and failure alike, so no PIN text stays bound
            // once an attempt ends.
            OldPin = string.Empty;
            NewPin = string.Empty;
            HideAwaiter();
        }
    }
}
