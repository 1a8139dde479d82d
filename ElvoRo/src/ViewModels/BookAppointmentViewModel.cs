/*
 * Builds the address of an external booking page, prefilled with the customer's data, and exposes
 * it as Source for a web view. Initialize loads the customer and then that customer's branch. The
 * branch's AppointmentType chooses which provider's query parameter names are appended to the
 * branch URL. Every value passes through umlaut replacement and URI escaping. Phone numbers are
 * stripped of other characters first.
 */
using System.Text.RegularExpressions;
using ElvoRo.Interfaces;
using ElvoRo.Models;
using ElvoRo.Models.SubModels;
using ElvoRo.Resources;
using ElvoRo.Utils;

namespace ElvoRo.ViewModels;

public class BookAppointmentViewModel : ViewModelBase
{
    private string? _source;
    private readonly Func<IBranchService> _branchService;
    private readonly Func<ICustomerService> _customerService;

    public BookAppointmentViewModel(ParamContainer paramContainer, Func<IBranchService> branchService, Func<ICustomerService> customerService)
        : base(paramContainer)
    {
        HeaderImage = "header_termine.jpg";
        Title = Labels.BookAppointment;
        _branchService = branchService;
        _customerService = customerService;
    }

    public AppointmentType AppointmentType { get; set; }

    public override async Task Initialize()
    {
        using var unitOfWork = _unitOfWorkFactory();
        var customer = await _customerService().GetCustomer(unitOfWork);
        // A missing customer or branch leaves Source null and AppointmentType at its default.
        if (customer is null) return;
        var branch = await _branchService().GetBranchAsync(unitOfWork, customer.BranchId);
        if (branch is null) return;
        
        AppointmentType = branch.AppointmentType;

        // Any other AppointmentType sets no Source.
        switch (AppointmentType)
        {
            case AppointmentType.MeinTerminOnline:
                InitializeMeinTerminOnline(branch.MakeAppointmentUrl, customer);
                break;
            
            case AppointmentType.Termin24Asego:
                InitializeTermin24Asego(branch.MakeAppointmentUrl, customer);
                break;
        }
    }

    public void InitializeMeinTerminOnline(string? url, Customer customer)
    {
        // Parameters are appended with "&" only, so they join a query string already present in
        // the branch URL. This provider receives only the mobile number.
        url += $"&oe.Anrede={CleanUpUrlParameter(customer.Salutation)}&oe.Vorname={CleanUpUrlParameter(customer.FirstName)}&oe.Nachname={CleanUpUrlParameter(customer.LastName)}&oe.Telefon={CleanUpUrlParameter(CleanUpTelefon(customer.Communication.TelephoneMobile))}&oe.Email={CleanUpUrlParameter(customer.Communication.Email)}";

        url += "&HideHeader=true";

        Source = url;
    }

    public void InitializeTermin24Asego(string url, Customer customer)
    {
        // A blank mobile number falls back to the home number.
        var telefon = string.IsNullOrWhiteSpace(customer.Communication.TelephoneMobile)
            ? customer.Communication.TelephoneHome
            : customer.Communication.TelephoneMobile;

        url +=
            $"&anrede={CleanUpUrlParameter(customer.Salutation)}&vorname={CleanUpUrlParameter(customer.FirstName)}" +
            $"&nachname={CleanUpUrlParameter(customer.LastName)}&handy={CleanUpUrlParameter(CleanUpTelefon(telefon))}" +
            $"&email={CleanUpUrlParameter(customer.Communication.Email)}";
        
        Source = url;
    }
    
    public string? Source
    {
        get => _source;
        set => SetProperty(ref _source, value);
    }

    /// <summary>
    /// A null or blank value becomes "". For example, "Müller Lüdenscheid" becomes "Mueller
    /// Luedenscheid" and then "Mueller%20Luedenscheid".
    /// </summary>
    public static string CleanUpUrlParameter(string? value)
    {
        if (string.IsNullOrWhiteSpace(value))
            return "";

        value = CleanUpGermanCharacters(value);

        return Uri.EscapeDataString(value);
    }

    private static string CleanUpGermanCharacters(string value)
    {
        // Runs before escaping, so umlauts arrive as plain ASCII rather than percent-encoded UTF-8
        // bytes.
        value = value.Replace("ä", "ae").Replace("ö", "oe").Replace("ü", "ue")
            .Replace("Ä", "Ae").Replace("Ö", "Oe").Replace("Ü", "Ue").Replace("ß", "ss");

        return value;
    }
    
    public static string CleanUpTelefon(string telefon)
    {
        if (string.IsNullOrWhiteSpace(telefon))
            return "";
        
        // Keeps digits, +, (, ), - and /, so "+49 (0) 123-45 67" becomes "+49(0)123-4567".
        const string regExPattern = @"[^0-9\+\(\)\-/]";
        return Regex.Replace(telefon, regExPattern, "");
    }
}
