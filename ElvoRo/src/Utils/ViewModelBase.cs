/*
 * Takes its services from a ParamContainer and loads data through PreInitialize, which waits for
 * the shell, calls the subclass's Initialize and then clears the busy and refresh flags.
 * RefreshCommand synchronises before reloading, while RefreshWithoutSynchronisationCommand only
 * reloads. Busy state is changed on the UI dispatcher and is hidden while a pull-to-refresh runs.
 * Title starts as the class name without "ViewModel" and, together with PostTitle, sets
 * TitleFontSize.
 */
using ElvoRo.Interfaces;
using Microsoft.Extensions.Logging;
using System;
using System.Diagnostics;
using System.Threading.Tasks;
using System.Windows.Input;
using Common.Interfaces;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Dispatching;

namespace ElvoRo.Utils
{
    /// <summary>
    /// Base implementation for the list and detail viewmodels. Providing standard properties, actions and managing the data refresh.
    /// </summary>
    public abstract class ViewModelBase : NotifyPropertyChangedBase
    {
        protected bool _isDataAvailable = false;

        protected bool _isNoDataLabelVisible = false;

        protected readonly ILogger _logger;

        protected readonly IAlertService _alertService;

        protected readonly Func<IUnitOfWork> _unitOfWorkFactory;

        protected readonly ICustomizationService _customizationService;

        protected readonly Func<ISynchronisationService> _synchronisationServiceFactory;

        #region Title
        private bool _isBusy = false;

        private string _title;

        private string _postTitle;

        private string _headerImage;

        private bool _isNoDataAvailable;

        private bool _isRefreshing;

        public ViewModelBase(ParamContainer paramContainer)
        {
            _logger = paramContainer.Logger;
            _alertService = paramContainer.AlertService;
            _unitOfWorkFactory = paramContainer.UnitOfWorkFactory;
            _customizationService = paramContainer.CustomizationService;
            // For example, a class named SettingsViewModel starts with the title "Settings".
            _title = GetType().Name.Replace("ViewModel", string.Empty);
            _synchronisationServiceFactory = paramContainer.SynchronisationServiceFactory;
            // The commands wrap the async methods, so callers cannot await them.
            RefreshCommand = new Command(async () => await RefreshAsync());
            RefreshWithoutSynchronisationCommand = new Command(async () => await RefreshWithoutSynchronisationAsync());
        }

        public ICustomizationService CustomizationService
        {
            get
            {
                return _customizationService;
            }
        }

        /// <summary>
        /// Reads false while IsRefreshing is true, so the busy overlay and the refresh spinner do
        /// not show together; the setter stores _isBusy either way.
        /// </summary>
        public bool IsBusy
        {
            get => _isBusy && !_isRefreshing;
            set => SetProperty(ref _isBusy, value);
        }

        /// <summary>
        /// Checks the raw _isBusy, not IsBusy, so it still dispatches during a refresh. The reset
        /// is posted without waiting, so IsBusy can still be true when this returns.
        /// </summary>
        public void HideAwaiter()
        {
            if (!_isBusy)
            {
                return;
            }

            Application.Current!.Dispatcher.Dispatch(() =>
            {
                IsBusy = false;
            });
        }

        /// <summary>
        /// Returns at once if already busy; otherwise it waits for the dispatcher, so IsBusy is
        /// true when the task completes.
        /// </summary>
        public async Task DisplayAwaiterAsync()
        {
            if (_isBusy)
            {
                return;
            }

            _ = await Application.Current!.Dispatcher.DispatchAsync(() => IsBusy = true);
        }

        /// <summary>
        /// Implemented by each subclass to load its data; PreInitialize calls it only after the
        /// shell is initialized.
        /// </summary>
        public abstract Task Initialize();

        public string Title
        {
            get => _title;
            set => SetProperty(ref _title, value);
        }

        public string PostTitle
        {
            get => _postTitle;
            set => SetProperty(ref _postTitle, value);
        }

        /// <summary>
        /// Returns 28 when the title has at most 15 characters or there is no PostTitle, otherwise
        /// 26 for 16 to 21 characters and 22 beyond that. For example, a 20-character title with a
        /// PostTitle gets 26. The value is computed on read and raises no change notification of
        /// its own.
        /// </summary>
        public double TitleFontSize
        {
            get
            {
                if (Title.Length <= 15 || string.IsNullOrEmpty(PostTitle))
                {
                    return 28;
                }
                else if (Title.Length > 15 && Title.Length <= 21)
                {
                    return 26;
                }
                else
                {
                    return 22;
                }
            }
        }

        public string HeaderImage
        {
            get => _headerImage;
            set => SetProperty(ref _headerImage, value);
        }

        private bool _isShellMenuVisible = true;

        public bool IsShellMenuVisible
        {
            get => _isShellMenuVisible;
            set => SetProperty(ref _isShellMenuVisible, value);
        }

        private bool _isShellToolbarVisible = true;

        public bool IsShellToolbarVisible
        {
            get => _isShellToolbarVisible;
            set => SetProperty(ref _isShellToolbarVisible, value);
        }

        /// <summary>
        /// Also sets IsNoDataAvailable to the opposite value, even when IsDataAvailable itself did
        /// not change.
        /// </summary>
        public bool IsDataAvailable
        {
            get => _isDataAvailable;
            set
            {
                _ = SetProperty(ref _isDataAvailable, value);
                IsNoDataAvailable = !value;
            }
        }

        public bool IsNoDataAvailable
        {
            get => _isNoDataAvailable;
            set
            {
                _ = SetProperty(ref _isNoDataAvailable, value);
            }
        }

        public bool IsRefreshing
        {
            get => _isRefreshing;
            set => SetProperty(ref _isRefreshing, value);
        }

        public ICommand RefreshCommand { get; }

        public ICommand RefreshWithoutSynchronisationCommand { get; }

        /// <summary>
        /// Polls every 20 ms until the shell is initialized, with no timeout. Exceptions from
        /// Initialize are logged, not rethrown, and the finally block clears busy and refresh state
        /// either way.
        /// </summary>
        public async Task PreInitialize()
        {
            try
            {
                Stopwatch timer = Stopwatch.StartNew();
                while (!AppShellInitializer.IsInitialized)
                {
                    await Task.Delay(20);
                }
                await Initialize();
                timer.Stop();
                // The elapsed time includes the wait for the shell as well as Initialize.
                _logger?.LogInformation("{title} geladen in: {ellapsed} ms", _title, timer.ElapsedMilliseconds);
            }
            catch (Exception ex)
            {
                _logger?.LogError(ex, "Fehler beim Laden von: {title}", _title);
            }
            finally
            {
                HideAwaiter();
                IsRefreshing = false;
            }
        }

        /// <summary>
        /// The synchronisation result is discarded. If SynchronizeAsync throws, the reload is
        /// skipped and the exception leaves this method.
        /// </summary>
        public async Task RefreshAsync()
        {
            _ = await _synchronisationServiceFactory().SynchronizeAsync();
            await PreInitialize();
        }

        private async Task RefreshWithoutSynchronisationAsync()
        {
            await PreInitialize();
        }

        public bool IsPageAppeared { get; set; } = false;

        /// <summary>
        /// Polls every 20 ms, with no timeout, until some caller sets IsPageAppeared.
        /// </summary>
        protected async Task WaitingForPageAppeared()
        {
            while (!IsPageAppeared)
            {
                await Task.Delay(20);
            }
        }
        #endregion
    }
}
