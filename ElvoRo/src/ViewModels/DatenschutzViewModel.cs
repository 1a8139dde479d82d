/*
 * Drives the privacy page, which is used both during registration and later from within the app.
 * Initialize decides whether to show the confirm button or the responsible branch's address. It
 * bases this on whether the stored customer configuration records agreement and whether a branch
 * is found. The shell menu and toolbar stay hidden while confirmation is pending. Confirming asks
 * for camera permission; only when it is granted is the main page replaced by the registration
 * page, otherwise an alert is shown. Two commands open external legal websites and log failures.
 */
using System.Windows.Input;
using ElvoRo.Interfaces;
using ElvoRo.Models;
using ElvoRo.Resources;
using ElvoRo.Utils;
using ElvoRo.Views;

namespace ElvoRo.ViewModels;

public class DatenschutzViewModel : ViewModelBase
{
    /// <summary>
    /// Starts true so the confirm button shows before Initialize has run.
    /// </summary>
    private bool _isConfirmPrivacyVisible = true;
    /// <summary>
    /// Must be set before Initialize. In registration context nothing is loaded and the page always
    /// asks for confirmation.
    /// </summary>
    private bool _isRegistrationContext;
    private bool _isResponsibleBodyVisible;
    private string? _responsibleBodyAddress;
    private readonly Func<IBranchService> _branchServiceFactory;
    private readonly Func<ICustomerConfigurationService> _customerConfigurationServiceFactory;

    public DatenschutzViewModel(ParamContainer paramContainer, Func<IBranchService> branchServiceFactory, Func<ICustomerConfigurationService> customerConfigurationServiceFactory)
        : base(paramContainer)
    {
        HeaderImage = "header_datenschutz.jpg";
        Title = Labels.Privacy;

        // The shell stays hidden until InitProperties decides otherwise.
        IsShellMenuVisible = false;
        IsShellToolbarVisible = false;

        ConfirmPrivacyCommand = new Command(ConfirmPrivacy);
        OpenBfDIContactCommand = new Command(async () => await OpenBfDIContactAsync());
        OpenDSGVOCommand = new Command(async () => await OpenDSGVOAsync());
        _branchServiceFactory = branchServiceFactory;
        _customerConfigurationServiceFactory = customerConfigurationServiceFactory;
    }

    public bool IsConfirmPrivacyVisible
    {
        get => _isConfirmPrivacyVisible;
        set => SetProperty(ref _isConfirmPrivacyVisible, value);
    }

    public bool IsRegistrationContext
    {
        get => _isRegistrationContext;
        set => SetProperty(ref _isRegistrationContext, value);
    }

    public bool IsResponsibleBodyVisible
    {
        get => _isResponsibleBodyVisible;
        set => SetProperty(ref _isResponsibleBodyVisible, value);
    }

    public string? ResponsibleBodyAddress
    {
        get => _responsibleBodyAddress;
        set => SetProperty(ref _responsibleBodyAddress, value);
    }

    public override async Task Initialize()
    {
        if (!IsRegistrationContext)
        {
            // The branch is fetched without the unit of work, which is created only afterwards for
            // the configuration lookup.
            var branch = await _branchServiceFactory().GetBranchAsync();
            using var unitOfWork = _unitOfWorkFactory();

            var customerConfigurationEntity = await _customerConfigurationServiceFactory().GetCustomerConfigurationAsync(unitOfWork);
            InitProperties(customerConfigurationEntity, branch);
        }
        else
        {
            InitProperties(null, null);
        }
    }

    private void InitProperties(CustomerConfiguration? customerConfigurationEntity, Branch? branch)
    {
        // A missing configuration counts as not agreed. If agreed and a branch exists, the address
        // shows; if agreed with no branch, neither shows; if not agreed, only the confirm button
        // shows.
        IsConfirmPrivacyVisible = customerConfigurationEntity is null || !customerConfigurationEntity.IsPrivacyPolicyAgreed;
        IsResponsibleBodyVisible = !IsConfirmPrivacyVisible && branch is not null;
        if (IsResponsibleBodyVisible)
        {
            // Address parts use null-conditional access, so a branch without an address still
            // yields the name followed by blank lines.
            ResponsibleBodyAddress = branch.Name +
                                        Environment.NewLine +
                                        branch.Address?.StreetAndNo +
                                        Environment.NewLine +
                                        branch.Address?.Zip + " " + branch.Address?.City;
        }

        IsShellMenuVisible = !IsConfirmPrivacyVisible;
        IsShellToolbarVisible = !IsConfirmPrivacyVisible;
    }

    public ICommand ConfirmPrivacyCommand { get; }

    public ICommand OpenBfDIContactCommand { get; }

    public ICommand OpenDSGVOCommand { get; }

    private void ConfirmPrivacy()
    {
        // Dispatched so the permission dialog, the page replacement and the alert all run on the
        // UI thread.
        Application.Current?.Dispatcher.Dispatch(async () =>
        {
            if (await CheckCameraPermission())
            {
                // Replacing MainPage discards the current page stack, so the privacy page cannot
                // be navigated back to.
                Application.Current.MainPage = new RegisterUserPage();
            }
            else
            {
                _alertService.DisplayAlert(Labels.NoCameraPermissionsTitle, Labels.NoCameraPermissionsMessage ?? "", "OK");
            }
        });
    }

    private async Task OpenBfDIContactAsync()
    {
        try
        {
            await Browser.OpenAsync("https://www.bfdi.bund.de/DE/Service/Anschriften/Laender/Laender-node.html");
        }
        catch (Exception exception)
        {
            _logger?.LogError(exception, "Fehler bei BfDIContact-Website laden.");
        }
    }

    private async Task OpenDSGVOAsync()
    {
        try
        {
            await Browser.OpenAsync("https://dsgvo-gesetz.de");
        }
        catch (Exception exception)
        {
            _logger?.LogError(exception, "Fehler bei DBSVO-Website laden.");
        }
    }

    private static async Task<bool> CheckCameraPermission()
    {
        try
        {
            var status = await Permissions.CheckStatusAsync<Permissions.Camera>();

            if (status != PermissionStatus.Granted)
            {
                // Permission is requested only when it is not already granted.
                status = await Permissions.RequestAsync<Permissions.Camera>();
            }

            // The status is then polled up to 50 times, 20 ms apart (about one second), before the
            // result is final. The loop always runs at least once, even when permission is already
            // granted.
            int maxTry = 50;

            do
            {
                await Task.Delay(20);
                status = await Permissions.CheckStatusAsync<Permissions.Camera>();
            } while (--maxTry > 0 && status != PermissionStatus.Granted);

            return status == PermissionStatus.Granted;
        }
        catch (Exception)
        {
            // Any exception is reported as not granted, which leads to the no-permission alert.
            return false;
        }
    }
}
