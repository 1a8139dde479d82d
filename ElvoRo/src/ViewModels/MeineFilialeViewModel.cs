/*
 * Presents one branch: its name, address, contact channels and a weekly opening-hours table, plus
 * commands to dial, browse, mail and open a map page. Initialize awaits the branch from the
 * service, then on the UI thread resets every property and clears OpeningHours before refilling,
 * so a null branch leaves an empty, unavailable view. Opening hours are built per weekday by
 * filtering the branch's slots, sorting them by start and joining their formatted strings into one
 * line. The website is kept twice: a scheme-complete URL for opening and a scheme-less form for
 * display.
 */
using System.Collections.ObjectModel;
using System.Windows.Input;
using ElvoRo.Models;
using ElvoRo.Models.SubModels;
using ElvoRo.Interfaces;
using ElvoRo.Utils;
using System.Collections;
using ElvoRo.Converter;
using ElvoRo.Resources;
using Microsoft.Extensions.Logging;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.ApplicationModel.Communication;

namespace ElvoRo.ViewModels;

public class MeineFilialeViewModel : ViewModelBase
{
    private string _name;
    private string _address;
    private string _telefon;
    private string _website;
    /// <summary>
    /// Holds the full URL with scheme. It is set only through the Website setter and read by
    /// OpenWebsiteAsync, while _website holds the display form.
    /// </summary>
    private string _websiteOriginal;
    private string _mail;
    public ObservableCollection<DailyOpeningHours> OpeningHours { get; } = [];
    private bool _isOpeningHoursVisible;
    private readonly Func<IBranchService> _branchService;
    private bool _isExpanded;

    public MeineFilialeViewModel(ParamContainer paramContainer, Func<IBranchService> branchService) :
        base(paramContainer)
    {
        HeaderImage = _customizationService.BranchViewHeaderImage;
        PostTitle = CustomizationService.BranchViewHeaderPostTitle;
        Title = CustomizationService.BranchViewHeaderTitle;

        _branchService = branchService;

        OpenMapCommand = new Command(async void () => await OpenMapAsync());

        // CallPhoneNumber is synchronous, so its command needs no async wrapper. SendMailCommand
        // reads Mail when it executes, not at construction.
        CallPhoneNumberCommand = new Command(void () => CallPhoneNumber());
        OpenWebsiteCommand = new Command(async void () => await OpenWebsiteAsync());
        SendMailCommand = new Command(async void () => await MailHelper.SendMailAsync(Mail, _logger));
    }

    public ICommand OpenMapCommand { get; }
    public ICommand CallPhoneNumberCommand { get; }
    public ICommand OpenWebsiteCommand { get; }
    public ICommand SendMailCommand { get; }

    public string Name
    {
        get => _name;
        set => SetProperty(ref _name, value);
    }

    public string Address
    {
        get => _address;
        set => SetProperty(ref _address, value);
    }

    public string PhoneNumber
    {
        get => _telefon;
        set => SetProperty(ref _telefon, value);
    }

    public string Website
    {
        get => _website;
        set
        {
            // The scheme is added first so _websiteOriginal holds an openable URL, and it is then
            // stripped from that result for display. Both fields are updated on every set,
            // including the null reset in Initialize.
            _websiteOriginal = UrlHelper.GetUrlWithScheme(value);
            SetProperty(ref _website, UrlHelper.RemoveSheme(_websiteOriginal));
        }
    }

    public string Mail
    {
        get => _mail;
        set => SetProperty(ref _mail, value);
    }

    public bool IsOpeningHoursVisible
    {
        get => _isOpeningHoursVisible;
        set => SetProperty(ref _isOpeningHoursVisible, value);
    }

    public bool IsExpanded
    {
        get => _isExpanded;
        set => SetProperty(ref _isExpanded, value);
    }

    public override async Task Initialize()
    {
        var branch = await _branchService().GetBranchAsync();

        Application.Current.Dispatcher.Dispatch(() =>
        {
            try
            {
                IsDataAvailable = false;
                Name = null;
                Address = null;
                PhoneNumber = null;
                Website = null;
                Mail = null;
                OpeningHours.Clear();
                IsOpeningHoursVisible = false;

                if (branch == null)
                    return;

                IsDataAvailable = true;
                Name = branch.Name;
                Address = AddressHelper.GetAddress(branch.Address);
                PhoneNumber = branch.Communication?.Telephone;
                Website = branch.Communication?.Url;
                Mail = branch.Communication?.Email;

                // A missing or empty slot list leaves OpeningHours empty, as cleared above, and
                // keeps the table hidden.
                if (branch.OpeningHours == null || branch.OpeningHours.Count == 0)
                {
                    IsOpeningHoursVisible = false;
                    return;
                }

                IsOpeningHoursVisible = true;
                InitializeOpeningHoursWeekly(branch.OpeningHours);
            }
            catch (Exception exception)
            {
                _logger?.LogError(exception, "Fehler in MeineFilialeViewModel");
            }
        });
    }

    public void InitializeOpeningHoursWeekly(IEnumerable<OpeningHours> openingHoursList)
    {
        // DayOfWeek values start at Sunday, so Skip(1) yields Monday through Saturday and the
        // table has six rows, with no Sunday row. Each day filters the full list, so that day's
        // slots are sorted by From whatever their input order.
        foreach (var day in ((DayOfWeek[])Enum.GetValues(typeof(DayOfWeek))).ToList().OfType<DayOfWeek>()
                     .Skip(1))
        {
            OpeningHours.Add(new DailyOpeningHours
            {
                DayOfWeek = DayOfWeekAbbreviationConverter.ToString(day),
                Hours = string.Join("    ", InitializeOpeningHoursDaily(
                    openingHoursList.Where(x => x.DayOfWeek == day)
                        .OrderBy(x => x.From))),
            });
        }
    }

    public static IEnumerable<string> InitializeOpeningHoursDaily(IEnumerable<OpeningHours> openingHoursList)
    {
        // A day without slots yields the single Closed label. Otherwise each slot yields one
        // string. For example, slots 09:00 to 12:00 and 14:00 to 18:00, already ordered by the
        // caller, become "09:00 - 12:00" and "14:00 - 18:00", each followed by Labels.Hour2, and
        // the caller joins them with four spaces.
        if (!openingHoursList.Any())
            yield return Labels.Closed;
        else
        {
            foreach (var time in openingHoursList)
            {
                yield return time.From + " - " + time.To + Labels.Hour2;
            }
        }
    }

    private async Task OpenWebsiteAsync()
    {
        // The check uses the display value, but the call opens the scheme-complete original.
        // Failures of the browser launch are logged instead of thrown, because this runs from an
        // async void command.
        if (string.IsNullOrWhiteSpace(Website)) return;

        try
        {
            await Browser.OpenAsync(_websiteOriginal);
        }
        catch (Exception exception)
        {
            _logger?.LogError(exception, "Fehler bei Website laden.");
        }
    }

    private void CallPhoneNumber()
    {
        if (string.IsNullOrWhiteSpace(PhoneNumber)) return;

        try
        {
            // FeatureNotSupportedException is caught on its own, so a device without a dialer is
            // logged apart from other dialing errors.
            PhoneDialer.Default.Open(PhoneNumber);
        }
        catch (FeatureNotSupportedException exception)
        {
            _logger?.LogError(exception, "Rufnummer format auf diesem Geträt nicht unterstützt.");
        }
        catch (Exception exception)
        {
            _logger?.LogError(exception, "Fehler beim anrufen.");
        }
    }

    private async Task OpenMapAsync()
    {
        await Shell.Current.GoToAsync("WebPage?url=123&pageTitle=Addresse");
    }
}
