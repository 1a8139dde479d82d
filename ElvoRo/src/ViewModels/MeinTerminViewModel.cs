/*
 * Shows one appointment with its branch and offers actions on them: open the branch website, dial
 * its phone, write a mail, add the appointment to the device calendar and start a message about
 * it. Initialize loads the appointment by AppointmentId and then its branch through one unit of
 * work. It hands the results to the main thread, which clears the branch fields and then fills the
 * appointment data, the branch contact data and a weekly opening-hours table. The commands built
 * in the constructor read the bound properties when they run, so they act on whatever Initialize
 * last filled in.
 */
using ElvoRo.Converter;
using ElvoRo.Interfaces;
using ElvoRo.Resources;
using ElvoRo.Utils;
using Microsoft.Extensions.Logging;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.ApplicationModel.Communication;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Storage;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Windows.Input;
using ElvoRo.Models;
using ElvoRo.Models.SubModels;
using ElvoRo.Views;

namespace ElvoRo.ViewModels;

public class MeinTerminViewModel : ViewModelBase
{
    /// <summary>
    /// Initialize reads this field, so AppointmentId has to be set before Initialize is called.
    /// </summary>
    private Guid _appointmentId;
    private Guid _branchId;
    private DateTime _appointmentStart;
    private DateTime _appointmentEnd;
    private bool _appointmentAllDay;
    private string? _appointmentTitle;
    private string? _appointmentAddress;
    private string? _branchName;
    private string? _branchAddress;
    private string? _branchPhoneNumber;
    private string? _branchUrl;
    /// <summary>
    /// Holds the URL with a scheme added, which OpenWebsiteAsync hands to the browser, while
    /// _branchUrl holds the form shown on screen.
    /// </summary>
    private string? _branchUrlOriginal;
    private string? _branchMail;
    private bool _isOpeningHoursVisible;

    private bool _isAddAppointmentVisible;

    /// <summary>
    /// Factories: Initialize calls each one to get the service it uses for that load.
    /// </summary>
    private readonly Func<IAppointmentService> _appointmentService;
    private readonly Func<IBranchService> _branchService;
    private readonly ICalendarService _calendarService;
    private readonly IPermissionService _permissionService;

    public ICommand OpenMapCommand { get; }
    public ICommand CallPhoneNumberCommand { get; }
    public ICommand OpenWebsiteCommand { get; }

    public ICommand SendMailCommand { get; }

    public ICommand AddEventToCalendarCommand { get; }

    public ICommand OpenSendMessageCommand { get; }

    public ObservableCollection<DailyOpeningHours> OpeningHours { get; } = [];

    public MeinTerminViewModel(
        ParamContainer paramContainer,
        Func<IAppointmentService> appointmentService,
        Func<IBranchService> branchService,
        ICalendarService calendarService, IPermissionService permissionService)
        : base(paramContainer)
    {
        HeaderImage = "header_termine.jpg";
        Title = Labels.MyAppointment;

        _appointmentService = appointmentService;
        _branchService = branchService;
        _calendarService = calendarService;
        _permissionService = permissionService;

        OpenMapCommand = new Command(async () => await OpenMapAsync());
        CallPhoneNumberCommand = new Command(() => CallPhoneNumber());
        OpenWebsiteCommand = new Command(async () => await OpenWebsiteAsync());
        SendMailCommand = new Command(async () => await MailHelper.SendMailAsync(BranchMail, _logger));
        AddEventToCalendarCommand = new Command(async () => await AddEventToCalendarAsync());
        OpenSendMessageCommand = new Command(async () => await OpenSendMessageAsync());
    }

    public Guid AppointmentId
    {
        get { return _appointmentId; }
        set { SetProperty(ref _appointmentId, value); }
    }

    public Guid BranchId
    {
        get { return _branchId; }
        set { SetProperty(ref _branchId, value); }
    }

    /// <summary>
    /// AppointmentDate reads and writes the same field as AppointmentStart, so setting either one
    /// changes both.
    /// </summary>
    public DateTime AppointmentDate
    {
        get { return _appointmentStart; }
        set { SetProperty(ref _appointmentStart, value); }
    }

    public DateTime AppointmentStart
    {
        get { return _appointmentStart; }
        set { SetProperty(ref _appointmentStart, value); }
    }

    public DateTime AppointmentEnd
    {
        get { return _appointmentEnd; }
        set { SetProperty(ref _appointmentEnd, value); }
    }

    public bool AppointmentAllDay
    {
        get { return _appointmentAllDay; }
        set { SetProperty(ref _appointmentAllDay, value); }
    }

    public string? AppointmentTitle
    {
        // The getter returns EmptyDataHelper.GetValueOrUnknowValue of the stored text, so bindings
        // and commands see the helper's result rather than the raw field; the other text
        // properties using it behave the same way.
        get { return EmptyDataHelper.GetValueOrUnknowValue(_appointmentTitle); }
        set { SetProperty(ref _appointmentTitle, value); }
    }

    public string? AppointmentAddress
    {
        get { return EmptyDataHelper.GetValueOrUnknowValue(_appointmentAddress); }
        set { SetProperty(ref _appointmentAddress, value); }
    }

    public string? BranchName
    {
        get { return EmptyDataHelper.GetValueOrUnknowValue(_branchName); }
        set { SetProperty(ref _branchName, value); }
    }

    public string? BranchAddress
    {
        get { return EmptyDataHelper.GetValueOrUnknowValue(_branchAddress); }
        set { SetProperty(ref _branchAddress, value); }
    }

    public string? BranchPhoneNumber
    {
        get { return EmptyDataHelper.GetValueOrUnknowValue(_branchPhoneNumber); }
        set { SetProperty(ref _branchPhoneNumber, value); }
    }

    public string? BranchUrl
    {
        get { return _branchUrl; }
        set
        {
            // The value first gets a scheme added and is kept for opening; the shown value is that
            // result with its scheme removed again.
            _branchUrlOriginal = UrlHelper.GetUrlWithScheme(value);
            SetProperty(ref _branchUrl, UrlHelper.RemoveSheme(_branchUrlOriginal));
        }
    }

    public string? BranchMail
    {
        get { return EmptyDataHelper.GetValueOrUnknowValue(_branchMail); }
        set { SetProperty(ref _branchMail, value); }
    }

    public bool IsOpeningHoursVisible
    {
        get { return _isOpeningHoursVisible; }
        set { SetProperty(ref _isOpeningHoursVisible, value); }
    }

    public bool IsAddAppointmentVisible
    {
        get { return _isAddAppointmentVisible; }
        set { SetProperty(ref _isAddAppointmentVisible, value); }
    }

    public override async Task Initialize()
    {
        // Both service reads share this unit of work, which the finally block disposes; the UI
        // update is only queued, so it may run after disposal and uses only the objects already
        // loaded.
        var unitOfWork = _unitOfWorkFactory();
        try
        {
            var appointment = await _appointmentService().GetAppointmentAsync(unitOfWork, _appointmentId);
            // The branch is read here, while the shared unit of work is still open.
            var branch = appointment == null ? null : await _branchService().GetBranchAsync(unitOfWork, appointment.BranchId);
            MainThread.BeginInvokeOnMainThread(() =>
            {
                try
                {
                    // Branch fields and opening hours are cleared first, so a run that finds no
                    // appointment or no branch shows no earlier branch data and leaves
                    // IsDataAvailable false.
                    IsDataAvailable = false;
                    BranchName = null;
                    BranchAddress = null;
                    BranchPhoneNumber = null;
                    BranchUrl = null;
                    BranchMail = null;

                    OpeningHours.Clear();

                    if (appointment == null)
                        return;

                    AppointmentStart = appointment.Start;
                    AppointmentEnd = appointment.End;
                    AppointmentAllDay = appointment.AllDay;
                    AppointmentTitle = appointment.Title;
                    AppointmentAddress = appointment.Address;

                    // The calendar action is offered only while the appointment start lies after
                    // the current UTC time; a start that has already passed leaves the flag
                    // unchanged.
                    if (DateTime.UtcNow < appointment.Start)
                        IsAddAppointmentVisible = true;

                    if (branch == null)
                        return;

                    IsDataAvailable = true;

                    BranchName = branch.Name;
                    BranchAddress = AddressHelper.GetAddress(branch.Address);
                    BranchPhoneNumber = branch.Communication?.Telephone;
                    BranchUrl = branch.Communication?.Url;
                    BranchMail = branch.Communication?.Email;

                    if (branch.OpeningHours == null || branch.OpeningHours.Count == 0)
                    {
                        IsOpeningHoursVisible = false;
                        return;
                    }

                    IsOpeningHoursVisible = true;

                    InitializeOpeningHoursWeekly(branch.OpeningHours);
                }
                catch (Exception ex)
                {
                    // Nothing awaits the queued callback, so its errors are logged here.
                    _logger?.LogError(ex, "Fehler in MeinTerminViewModel");
                }
            });
        }
        finally { unitOfWork?.Dispose(); }
    }

    public void InitializeOpeningHoursWeekly(IEnumerable<OpeningHours> openingHoursList)
    {
        // DayOfWeek runs from Sunday (0) to Saturday (6), and Skip(1) drops Sunday, so six rows,
        // Monday to Saturday, are added; Initialize clears the collection beforehand.
        var listDayOfWeek = Enum.GetValues(typeof(DayOfWeek)).OfType<DayOfWeek>().ToList();
        foreach (var day in listDayOfWeek.Skip(1))
        {
            // Each day's entries are sorted by From and their texts joined with four spaces; two
            // Monday entries give one Monday row with the earlier range first, and a day without
            // entries gets the Closed label.
            OpeningHours.Add(new DailyOpeningHours()
            {
                DayOfWeek = DayOfWeekAbbreviationConverter.ToString(day),
                Hours = string.Join("    ", InitializeOpeningHoursDaily(openingHoursList.Where(x => x.DayOfWeek == day).OrderBy(x => x.From)))
            });
        }
    }

    /// <summary>
    /// Lazy iterator. Empty input yields only the Closed label; otherwise each entry yields From, a
    /// dash, To and the Hour2 label. Any() and the loop each enumerate the input, so a query passed
    /// in is evaluated twice.
    /// </summary>
    public static IEnumerable<string> InitializeOpeningHoursDaily(IEnumerable<OpeningHours> openingHoursList)
    {
        if (!openingHoursList.Any())
        {
            yield return Labels.Closed;
            yield break;
        }

        foreach (var item in openingHoursList)
        {
            yield return item.From + " - " + item.To + Labels.Hour2;
        }
    }


    private async Task AddEventToCalendarAsync()
    {
        // A false result, including one from a caught exception, shows the missing-permission
        // alert instead of adding the event.
        if (await TryAskUserForCalendarPermission())
        {
            // Start and end are converted with TimeHelper.ConvertToGermanTimeZone before they
            // reach the calendar service; a false return triggers the error alert.
            bool isCalendarEventAdded = _calendarService.AddEventToCalendar(AppointmentAllDay, TimeHelper.ConvertToGermanTimeZone(AppointmentStart), TimeHelper.ConvertToGermanTimeZone(AppointmentEnd), AppointmentTitle, AppointmentAddress);

            if (!isCalendarEventAdded)
                _alertService.DisplayAlert(Labels.Error, Labels.ErrorAddEventToCalendar, Labels.Ok);
        }
        else
        {
            _alertService.DisplayAlert(Labels.NoCalendarWritePermissionsTitle, Labels.NoCalendarWritePermissionsMessage ?? "", "OK");
        }
    }

    private async Task<bool> TryAskUserForCalendarPermission()
    {
        try
        {
            // The || short-circuits, so the user is asked only when the check returns false; any
            // exception counts as no permission.
            return await _permissionService.CheckCalendarPermissionAsync() || await _permissionService.AskUserForCalendarPermissionAsync();
        }
        catch (Exception ex)
        {
            _logger?.LogError(ex, "Fehler bei Calendar Check Permission.");
            return false;
        }
    }

    private async Task OpenSendMessageAsync()
    {
        // The subject combines title, date and start time via Labels.AppointmentSubject and goes
        // to the send-message page under the query key subject, which that page has to read.
        string subject = string.Format(Labels.AppointmentSubject, AppointmentTitle, DateWithMonthInLetterConverter.ToString(AppointmentStart), ShortTimeConverter.ToString(AppointmentStart));
        await Shell.Current.GoToAsync($"{nameof(PostfachSendMessagePage)}?{nameof(subject)}={subject}");
    }

    private async Task OpenWebsiteAsync()
    {
        // The check uses the shown URL, but the browser gets the scheme-bearing version; browser
        // failures are only logged.
        if (string.IsNullOrWhiteSpace(BranchUrl))
            return;

        try
        {
            await Browser.OpenAsync(_branchUrlOriginal);
        }
        catch (Exception ex)
        {
            _logger?.LogError(ex, "Fehler bei Website laden.");
        }
    }

    private void CallPhoneNumber()
    {
        // The check applies to the getter value after EmptyDataHelper, not to the raw field; dial
        // failures are logged and not shown to the user.
        if (string.IsNullOrWhiteSpace(BranchPhoneNumber))
            return;

        try
        {
            PhoneDialer.Open(BranchPhoneNumber);
        }
        catch (FeatureNotSupportedException fbsEx)
        {
            _logger?.LogError(fbsEx, "Rufnummer format auf diesem Geträt nicht unterstützt.");
        }
        catch (Exception ex)
        {
            _logger?.LogError(ex, "Fehler beim anrufen.");
        }

    }

    private async Task OpenMapAsync()
    {
        await Shell.Current.GoToAsync(nameof(WebPage) + "?url=123&pageTitle=Addresse");
    }
}
