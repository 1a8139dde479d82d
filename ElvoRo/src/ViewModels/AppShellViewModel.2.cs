/*
 * Holds shell-wide display state: a greeting built from the stored customer and a header margin
 * that depends on platform and screen size. Initialize only applies branding. UpdateWelcomeMessage
 * loads the customer inside a unit of work, then sets Welcome on the UI dispatcher, and logs any
 * failure instead of rethrowing it.
 */
using ElvoRo.Interfaces;
using ElvoRo.MarkupExtension;
using ElvoRo.Resources;
using ElvoRo.Utils;

namespace ElvoRo.ViewModels;

public class AppShellViewModel : ViewModelBase, IAppShellViewModel
{
    private string? _welcome;
    private readonly Func<ICustomerService> _customerService;

    public AppShellViewModel(ParamContainer paramContainer, Func<ICustomerService> customerService)
        : base(paramContainer)
    {
        _customerService = customerService;
    }

    public string? Welcome
    {
        get => _welcome;
        set => SetProperty(ref _welcome, value);
    }

    public override async Task Initialize()
    {
        await _customizationService.SetBrandingAsync();
    }

    public async Task UpdateWelcomeMessage()
    {
        try
        {
            using var unitOfWork = _unitOfWorkFactory();
            var customer = await _customerService().GetCustomer(unitOfWork);
            // With no stored customer, Welcome keeps whatever value it had before.
            if (customer == null) return;

            // If Application.Current is null, the greeting is silently not set.
            Application.Current?.Dispatcher.Dispatch(() =>
            {
                Welcome = GetWelcomeMessage(customer.Title, customer.FirstName, customer.LastName);
            });
        }
        catch (Exception ex)
        {
            _logger?.LogError(ex, "Fehler in UpdateWelcomeMessage");
        }
    }

    /// <summary>
    /// A title of "Dr", first name "X" and last name "Y" give "{Hello} Dr X Y". A null or empty
    /// title drops that segment, so no double space appears.
    /// </summary>
    public string GetWelcomeMessage(string? title, string firstName, string lastName)
    {
        if (!string.IsNullOrEmpty(title))
        {
            return $"{Labels.Hello} {title} {firstName} {lastName}";
        }

        return $"{Labels.Hello} {firstName} {lastName}";
    }

    public Thickness MarginHeader
    {
        get
        {
            // Only iOS screens classed as Small or below get the -40 bottom margin, which pulls
            // the following content up. Every other case gets a bottom margin of 5.
            if (DeviceInfo.Platform == DevicePlatform.iOS && new OnScreenSize().CurrentScreenSize <= ScreenSize.Small)
            {
                return new Thickness(0, 10, 0, -40);
            }

            return new Thickness(0, 10, 0, 5);
        }
    }
}
