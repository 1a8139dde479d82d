/*
 * Drives the home screen: header text and image from the customization service, four commands that
 * navigate to fixed Shell routes, and a card for the next appointment. Initialize loads upcoming
 * appointments only for a logged-in user and shows the first one returned. The NextAppointment
 * setter keeps its two visibility flags opposite to each other.
 */
using Common.Interfaces;
using ElvoRo.Interfaces;
using ElvoRo.Models;
using ElvoRo.Services.Core;
using ElvoRo.Utils;
using System.Linq;
using System.Windows.Input;

namespace ElvoRo.ViewModels
{
    public class HomeViewModel : ViewModelBase
    {
        private Appointment? _nextAppointment;
        private bool _isNextAppointmentVisible;
        private bool _isNoAppointmentVisible;
        private readonly IMapperService _mapperService;
        /// <summary>
        /// Invoked once per load to obtain the appointment service.
        /// </summary>
        private readonly Func<IAppointmentService> _appointmentServiceFactory;

        public HomeViewModel(ParamContainer paramContainer, IMapperService mapperService, Func<IAppointmentService> appointmentServiceFactory) : base(paramContainer)
        {
            _mapperService = mapperService;
            _appointmentServiceFactory = appointmentServiceFactory;
            PostTitle = CustomizationService.HomeViewHeaderPostTitle;
            Title = CustomizationService.HomeViewHeaderTitle;
            OpenMeineHörsystemeCommand = new Command(async () => await OpenMeineHörsystemeAsync());
            OpenMeineFilialeCommand = new Command(async () => await OpenMeineFilialeAsync());
            OpenMeineBrillenCommand = new Command(async () => await OpenMeineBrillenAsync());
            OpenMeineKontaktlinsenCommand = new Command(async () => await OpenMeineKontaktlinsenAsync());
            HeaderImage = _customizationService.HomeViewHeaderImage;
        }

        public Appointment? NextAppointment
        {
            get => _nextAppointment;
            set
            {
                SetProperty(ref _nextAppointment, value);
                // Both flags are derived from the value, so exactly one is true after any
                // assignment; before the first assignment both stay false.
                IsNextAppointmentVisible = value != null;
                IsNoAppointmentVisible = value == null;
            }
        }

        public bool IsNextAppointmentVisible
        {
            get => _isNextAppointmentVisible;
            set => SetProperty(ref _isNextAppointmentVisible, value);
        }

        public bool IsNoAppointmentVisible
        {
            get => _isNoAppointmentVisible;
            set => SetProperty(ref _isNoAppointmentVisible, value);
        }

        public ICommand OpenMeineHörsystemeCommand { get; }
        /// <summary>
        /// Each navigation method only pushes a route by name through Shell.
        /// </summary>
        private async Task OpenMeineHörsystemeAsync()
        {
            await Shell.Current.GoToAsync("MeineHoersystemePage");
        }
        public ICommand OpenMeineFilialeCommand { get; }
        private async Task OpenMeineFilialeAsync()
        {
            await Shell.Current.GoToAsync("MeineFilialePage");
        }

        public ICommand OpenMeineBrillenCommand { get; }
        private async Task OpenMeineBrillenAsync()
        {
            await Shell.Current.GoToAsync("MeineBrillenPage");
        }

        public ICommand OpenMeineKontaktlinsenCommand { get; }
        private async Task OpenMeineKontaktlinsenAsync()
        {
            await Shell.Current.GoToAsync("MeineKontaktlinsenPage");
        }


        public override async Task Initialize()
        {
            // Without a logged-in user nothing is loaded and NextAppointment is never assigned, so
            // neither card flag turns on.
            if (!LoginService.IsLogged)
                return;

            await LoadNextAppointmentAsync();
        }

        private async Task LoadNextAppointmentAsync()
        {
            try
            {
                // The current UTC time is the lower bound passed to the service. The first item of
                // its result becomes the next appointment, or null when the result is empty.
                var fromDate = DateTime.UtcNow;
                using (var unitOfWork = _unitOfWorkFactory())
                {
                    var appointments = await _appointmentServiceFactory().GetNextAppointmentsAsync(unitOfWork, fromDate);
                    var nextAppointment = appointments.FirstOrDefault();
                    // Dispatch queues the assignment on the UI thread without awaiting it, so the
                    // method can return before NextAppointment changes.
                    Application.Current.Dispatcher.Dispatch(() =>
                    {
                        NextAppointment = nextAppointment;
                    });
                }
            }
            catch (Exception ex)
            {
                // On failure the error is logged, and the previous appointment and flags stay as
                // they were.
                _logger?.LogError(ex, "Error in 'LoadNextAppointmentAsync'.");
            }
        }
    }
}
