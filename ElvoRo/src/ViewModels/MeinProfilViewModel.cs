/*
 * Loads one customer record through the injected service factory and exposes its contact data as
 * bindable properties for a profile page. Initialize awaits the lookup, then dispatches a block to
 * the UI thread. That block first clears every property and marks data unavailable, and refills
 * them only when a customer came back, so a repeated call with no customer leaves no stale values.
 * Errors inside the block are logged, not thrown. ChangedDetailsCommand navigates to the edit
 * page.
 */
using System.Windows.Input;
using ElvoRo.Interfaces;
using ElvoRo.Models;
using ElvoRo.Utils;
using Microsoft.Extensions.Logging;

namespace ElvoRo.ViewModels;

public class MeinProfilViewModel : ViewModelBase
{
    private DateTime? _firstVisit;
    private readonly Func<ICustomerService> _customerService;
    private string _address;
    private string _telefon;
    private string _mobile;
    private string _mail;
    private string _name;

    public MeinProfilViewModel(ParamContainer paramContainer, Func<ICustomerService> customerService) :
        base(paramContainer)
    {
        HeaderImage = "header_profile.jpg";
        Title = Resources.Labels.Profile;
        _customerService = customerService;

        // Command takes a synchronous action, so the awaited navigation is wrapped in an async
        // void lambda.
        ChangedDetailsCommand = new Command(async void () => await OpenChangeDetailsAsync());
    }

    public string Address
    {
        // Address, Telefon, Mobile and Mail store the raw value but return it through
        // EmptyDataHelper, so bindings read the helper's replacement for missing data rather than
        // null. Name and FirstVisit are returned unchanged.
        get => EmptyDataHelper.GetValueOrUnknowValue(_address);
        set => SetProperty(ref _address, value);
    }

    public string Telefon
    {
        get => EmptyDataHelper.GetValueOrUnknowValue(_telefon);
        set => SetProperty(ref _telefon, value);
    }

    public string Mobile
    {
        get => EmptyDataHelper.GetValueOrUnknowValue(_mobile);
        set => SetProperty(ref _mobile, value);
    }

    public string Mail
    {
        get => EmptyDataHelper.GetValueOrUnknowValue(_mail);
        set => SetProperty(ref _mail, value);
    }

    /// <summary>
    /// Like: Herr Max Mustermann
    /// </summary>
    public string Name
    {
        get => _name;
        set => SetProperty(ref _name, value);
    }

    public DateTime? FirstVisit
    {
        get => _firstVisit;
        // IsCustomerSinceVisible is computed from FirstVisit, so its change is raised here;
        // otherwise the view would keep the old visibility.
        set => SetProperty(ref _firstVisit, value, onChanged: () => OnPropertyChanged(nameof(IsCustomerSinceVisible)));
    }

    public bool IsCustomerSinceVisible => FirstVisit.HasValue;
    public bool IsChangeProfileDetailsVisible => !_customizationService.IsAppReadonly;

    public override async Task Initialize()
    {
        using var unitOfWork = _unitOfWorkFactory();
        var customer = await _customerService().GetCustomer(unitOfWork);

        Application.Current.Dispatcher.Dispatch(() =>
        {
            try
            {
                IsDataAvailable = false;
                Address = null;
                Telefon = null;
                Mobile = null;
                Mail = null;
                Name = null;
                FirstVisit = null;

                if (customer == null)
                    return;

                IsDataAvailable = true;
                if (customer.FirstVisit != null)
                    FirstVisit = customer.FirstVisit;
                var name = customer.Title;
                // The space is appended only to a non-blank title. Title "Herr", FirstName "Max"
                // and LastName "Mustermann" give "Herr Max Mustermann", while an empty title gives
                // "Max Mustermann" with no leading space.
                if (!string.IsNullOrWhiteSpace(name)) name += " ";
                Name = name + customer.FirstName + " " + customer.LastName;
                Address = AddressHelper.GetAddress(customer.Address);
                Telefon = customer.Communication?.TelephoneHome;
                Mobile = customer.Communication?.TelephoneMobile;
                Mail = customer.Communication?.Email;
            }
            catch (Exception exception)
            {
                _logger?.LogError(exception, "Fehler in MeinProfilViewModel");
            }
        });
    }

    public ICommand ChangedDetailsCommand { get; }

    private async Task OpenChangeDetailsAsync()
    {
        await Shell.Current.GoToAsync("EditMeinProfilPage");
    }
}
