/*
 * Shows upcoming and past appointments and a button to book one. Initialize reads the booking flag
 * and both lists through one unit of work, then assigns fresh lists on the UI thread. Each list
 * setter derives a pair of complementary flags, so the view shows either the list or its empty
 * message. Before the first assignment, both flags of a pair are false.
 */
using System.Windows.Input;
using ElvoRo.Interfaces;
using ElvoRo.Models;
using ElvoRo.Utils;
using Microsoft.Extensions.Logging;

namespace ElvoRo.ViewModels;

public class MeineTermineViewModel : ViewModelBase
{
    private List<Appointment> _nextAppointments = [];
    private List<Appointment> _appointmentHistorie = [];

    private bool _isNextAppointmentVisible;
    private readonly Func<IAppointmentService> _terminService;
    private bool _isNoAppointmentVisible;
    private bool _isHistorieVisible;
    private bool _isNoHistorieVisible;
    private bool _isBookAppointmentVisible;

    public MeineTermineViewModel(ParamContainer paramContainer, Func<IAppointmentService> terminService) : base(
        paramContainer)
    {
        HeaderImage = "header_termine.jpg";
        Title = Resources.Labels.MyAppointments;
        _terminService = terminService;
        BookAppointmentCommand = new Command(async void () => await BookAppointmentAsync());
    }

    public List<Appointment> NextAppointments
    {
        get => _nextAppointments;
        set
        {
            SetProperty(ref _nextAppointments, value);
            // The flags are recomputed on every set, whatever SetProperty decides, and an empty
            // list turns on the no-appointments message.
            IsNextAppointmentsVisible = _nextAppointments.Count != 0;
            IsNoAppointmentsVisible = !IsNextAppointmentsVisible;
        }
    }

    public List<Appointment> AppointmentHistorie
    {
        get => _appointmentHistorie;
        set
        {
            SetProperty(ref _appointmentHistorie, value);
            IsHistorieVisible = _appointmentHistorie.Count != 0;
            IsNoHistorieVisible = !IsHistorieVisible;
        }
    }

    public bool IsBookAppointmentVisible
    {
        // The stored flag comes from the service, but the getter also hides booking whenever the
        // app is read-only.
        get => _isBookAppointmentVisible && !_customizationService.IsAppReadonly;
        set => SetProperty(ref _isBookAppointmentVisible, value);
    }

    public bool IsNextAppointmentsVisible
    {
        get => _isNextAppointmentVisible;
        set => SetProperty(ref _isNextAppointmentVisible, value);
    }

    public bool IsNoAppointmentsVisible
    {
        get => _isNoAppointmentVisible;
        set => SetProperty(ref _isNoAppointmentVisible, value);
    }

    public bool IsHistorieVisible
    {
        get => _isHistorieVisible;
        set => SetProperty(ref _isHistorieVisible, value);
    }

    public bool IsNoHistorieVisible
    {
        get => _isNoHistorieVisible;
        set => SetProperty(ref _isNoHistorieVisible, value);
    }

    public override async Task Initialize()
    {
        // One timestamp is taken up front and passed to both queries, so next and past
        // appointments are split at the same instant.
        var utcNow = DateTime.UtcNow;
        using var unitOfWork = _unitOfWorkFactory();

        var service = _terminService();
        // The three service calls run one after another on the same unit of work, which is
        // disposed when Initialize returns.
        IsBookAppointmentVisible = await service.GetBookAppointmentVisibilityAsync(unitOfWork);
        var nextAppointments = await service.GetNextAppointmentsAsync(unitOfWork, utcNow);
        var history = await service.GetAppointmentsHistoryAsync(unitOfWork, utcNow);
        Application.Current.Dispatcher.Dispatch(() =>
        {
            try
            {
                // The results are copied into new lists, so each setter receives a fresh instance
                // and runs its flag logic.
                NextAppointments = new List<Appointment>(nextAppointments);
                AppointmentHistorie = new List<Appointment>(history);
            }
            catch (Exception exception)
            {
                _logger?.LogError(exception, "Fehler in MeineTermineViewModel");
            }
        });
    }

    public ICommand BookAppointmentCommand { get; }
    
    private async Task BookAppointmentAsync()
    {
        await Shell.Current.GoToAsync("BookAppointmentPage");
    }
}
