/*
 * Drives a four-digit PIN pad for login. Digit buttons append to a private PIN string, delete
 * removes the last character, and after each change NotifyUpdateView raises change notifications
 * for the derived visibility and OK properties. OK passes the full PIN and the save-PIN choice to
 * the login service. On success it swaps the main page for the app shell, and on any exception it
 * shows an alert; the PIN is cleared in both cases.
 */
using System.Windows.Input;
using ElvoRo.Interfaces;
using ElvoRo.Resources;
using ElvoRo.Services.Core;
using ElvoRo.Utils;

namespace ElvoRo.ViewModels
{
    public class LoginViewModel : ViewModelBase
    {
        protected bool _isSavePinChecked;
        protected readonly ILoginService _loginService;
        protected string _pin = string.Empty;

        public LoginViewModel(ParamContainer paramContainer, ILoginService loginService) : base(paramContainer)
        {
            HeaderImage = "header_anmeldung.jpg";
            Title = Labels.Registration;
            _loginService = loginService;
            // The login page hides the shell menu and toolbar.
            IsShellMenuVisible = false;
            IsShellToolbarVisible = false;
            NumberCommand = new Command<string>((string data) => NumberClickAsync(data));
            DeleteCommand = new Command(() => DeleteClickAsync());
            OkCommand = new Command(async () => await OkClickAsync());
        }

        public override async Task Initialize()
        {
            IsSavePinChecked = await _loginService.GetSavePinCheckedAsync();
        }

        public ICommand NumberCommand { get; }
        public ICommand DeleteCommand { get; }
        public ICommand OkCommand { get; }

        /// <summary>
        /// The digit indicators are computed from the PIN length, and their setters do nothing, so
        /// only NotifyUpdateView makes a bound view read them again. Example: after "1" and "2" the
        /// first two are true and IsOkEnabled is false.
        /// </summary>
        public virtual bool IsPinDigit1Visible
        {
            get => _pin.Length > 0;
            set
            {
            }
        }

        public virtual bool IsPinDigit2Visible
        {
            get => _pin.Length > 1;
            set
            {
            }
        }

        public virtual bool IsPinDigit3Visible
        {
            get => _pin.Length > 2;
            set
            {
            }
        }

        public virtual bool IsPinDigit4Visible
        {
            get => _pin.Length > 3;
            set
            {
            }
        }

        public bool IsOkEnabled => _pin.Length == 4;

        public bool IsSavePinChecked
        {
            get => _isSavePinChecked;
            set => SetProperty(ref _isSavePinChecked, value);
        }

        private void NumberClickAsync(string data)
        {
            // A full PIN ignores further digits.
            if (_pin.Length == 4)
                return;

            _pin += data;
            NotifyUpdateView();
        }

        private void DeleteClickAsync()
        {
            // Delete on an empty PIN does nothing.
            if (_pin.Length <= 0)
                return;

            _pin = _pin.Remove(_pin.Length - 1);
            NotifyUpdateView();
        }

        private async Task OkClickAsync()
        {
            // OK is ignored until four characters are entered, matching IsOkEnabled.
            if (_pin.Length < 4)
                return;

            await CheckPinAndExecuteActionAsync();
        }

        private void NotifyUpdateView()
        {
            OnPropertyChanged(nameof(IsPinDigit1Visible));
            OnPropertyChanged(nameof(IsPinDigit2Visible));
            OnPropertyChanged(nameof(IsPinDigit3Visible));
            OnPropertyChanged(nameof(IsPinDigit4Visible));
            OnPropertyChanged(nameof(IsOkEnabled));
        }

#pragma warning disable CA1031
        protected virtual async Task CheckPinAndExecuteActionAsync()
        {
            try
            {
                await DisplayAwaiterAsync();
                await _loginService.TryLoginAsync(_pin, IsSavePinChecked);
                // Reached only if TryLoginAsync did not throw; replacing MainPage leaves the login
                // page.
                Application.Current!.MainPage = new AppShell();
            }
            catch
            {
                // Every exception is reported as an invalid PIN, not only a rejected PIN.
                _alertService.DisplayAlert(Labels.Wronginput, Labels.InvalidPIN + Environment.NewLine + Labels.RepeatTheProcess, "OK");
            }
            finally
            {
                // Whether login succeeded or failed, the PIN is cleared and the indicators are
                // refreshed.
                ResetPin();
                HideAwaiter();
            }
        }
#pragma warning restore CA1031

        protected void ResetPin()
        {
            _pin = string.Empty;
            NotifyUpdateView();
        }
    }
}
