using Common.Interfaces;
using ElvoRo.Database;
using ElvoRo.Interfaces;
using ElvoRo.Models;
using ElvoRo.Models.SubModels;
using ElvoRo.Resources;
using ElvoRo.Utils;
using System.Windows.Input;

#if __IOS__ || __ANDROID__
using Microsoft.Maui.ApplicationModel.Communication;
#endif

namespace ElvoRo.ViewModels;

/// <summary>
/// ViewModel for arzt view.
/// </summary>
public class MeinArztViewModel : ViewModelBase
{
    private string _name;
    private string _address;
    private string? _telefon;
    private string? _website;
    private string? _websiteOriginal;
    private string? _mail;
    private DoctorType _doctorType;
    private readonly Func<IDoctorService> _doctorService;

    /// <summary>
    /// Creates new instance of MeinArztViewModel
    /// </summary>
    /// <param name="paramContainer"></param>
    /// <param name="doctorService"></param>
    public MeinArztViewModel(ParamContainer paramContainer,
                             Func<IDoctorService> doctorService)
        : base(paramContainer)
    {
        OpenMapCommand = new Command(async () => await OpenMapAsync());
        CallPhoneNumberCommand = new Command(CallPhoneNumber);
        OpenWebsiteCommand = new Command(async () => await OpenWebsiteAsync());
        SendMailCommand = new Command(async () => { await MailHelper.SendMailAsync(Mail, _logger); });
        _doctorService = doctorService;
    }

    /// <summary>
    /// OpenMapCommand
    /// </summary>
    public ICommand OpenMapCommand { get; }

    /// <summary>
    /// CallPhoneNumberCommand
    /// </summary>
    public ICommand CallPhoneNumberCommand { get; }

    /// <summary>
    /// OpenWebsiteCommand
    /// </summary>
    public ICommand OpenWebsiteCommand { get; }

    /// <summary>
    /// SendMailCommand
    /// </summary>
    public ICommand SendMailCommand { get; }

    /// <summary>
    /// Name
    /// </summary>
    public string Name
    {
        get { return _name; }
        set { SetProperty(ref _name, value); }
    }

    /// <summary>
    /// Address
    /// </summary>
    public string Address
    {
        get { return _address; }
        set { SetProperty(ref _address, value); }
    }

    /// <summary>
    /// PhoneNumber
    /// </summary>
    public string? PhoneNumber
    {
        get { return _telefon; }
        set { SetProperty(ref _telefon, value); }
    }

    /// <summary>
    /// Based on DoctorType the title and image are set
    /// </summary>
    public DoctorType DoctorType
    {
        get
        {
            return _doctorType;
        }
        set
        {
            SetProperty(ref _doctorType, value);
            HeaderImage = _customizationService.GetDoctorViewHeaderImage(_doctorType);
            Title = _customizationService.GetDoctorViewHeaderTitle(_doctorType);
        }
    }

    /// <summary>
    /// Website
    /// </summary>
    public string? Website
    {
        get
        {
            return _website;
        }
        set
        {
            _websiteOriginal = UrlHelper.GetUrlWithScheme(value);
            SetProperty(ref _website, UrlHelper.RemoveSheme(_websiteOriginal));
        }
    }

    /// <summary>
    /// Mail
    /// </summary>
    public string? Mail
    {
        get { return _mail; }
        set { SetProperty(ref _mail, value); }
    }

    /// <inheritdoc />
    public override async Task Initialize()
    {
        var doctor = await GetDoctor();

        // Change page only on UI thread
        Application.Current.Dispatcher.Dispatch(() =>
        {
            try
            {
                if (doctor == null)
                {
                    IsDataAvailable = false;
                    Name = null;
                    Address = null;
                    PhoneNumber = null;
                    Website = null;
                    Mail = null;
                    return;
                }

                IsDataAvailable = true;

                Name = doctor.Name;
                Address = AddressHelper.GetAddress(doctor.Address);
                PhoneNumber = doctor.Communication?.Telephone;
                Website = doctor.Communication?.Url;
                Mail = doctor.Communication?.Email;
            }
            catch (Exception ex)
            {
                _logger?.LogError(ex, "Fehler in MeinArztViewModel");
            }
        });
    }

    private async Task<Doctor?> GetDoctor()
    {
        using IUnitOfWork unitOfWork = _unitOfWorkFactory();
        return await _doctorService().GetDoctorAsync(unitOfWork, DoctorType);
    }

    /// <summary>
    /// Opens the website in the browser
    /// </summary>
    /// <returns></returns>
    private async Task OpenWebsiteAsync()
    {
        if (string.IsNullOrWhiteSpace(Website))
            return;

        try
        {
            await Browser.OpenAsync(_websiteOriginal);
        }
        catch (Exception ex)
        {
            _logger?.LogError(ex, "Fehler bei Website laden.");
        }
    }

    /// <summary>
    /// Opens the dialer with the PhoneNumber
    /// </summary>
    private void CallPhoneNumber()
    {
        if (string.IsNullOrWhiteSpace(PhoneNumber))
            return;

        try
        {
            PhoneDialer.Open(PhoneNumber);
        }
        catch (FeatureNotSupportedException ex)
        {
            _logger?.LogError(ex, "Rufnummer format auf diesem Geträt nicht unterstützt.");
        }
        catch (Exception ex)
        {
            _logger?.LogError(ex, "Fehler beim anrufen.");
        }
    }

    private async Task OpenMapAsync()
    {
        await Shell.Current.GoToAsync("WebPage?url=123&pageTitle=Addresse");
        return;
    }

    /// <summary>
    /// Sets the DoctorType
    /// </summary>
    /// <param name="doctorTypeAsString"></param>
    public void SetDoctorType(string doctorTypeAsString)
    {
        DoctorType = ParseDoctorType(doctorTypeAsString);
    }

    /// <summary>
    /// Parses DoctorType from string
    /// </summary>
    /// <param name="doctorTypeAsString"></param>
    public DoctorType ParseDoctorType(string doctorTypeAsString)
    {
        if (Enum.TryParse(doctorTypeAsString, true, out DoctorType doctorTypeParameter))
            return doctorTypeParameter;

        return _customizationService.IsAppMeinHören ? DoctorType.EarDoctor : DoctorType.EyeDoctor;
    }
}
