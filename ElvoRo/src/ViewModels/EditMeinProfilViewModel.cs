/*
 * Lets a customer edit their contact details and sends the changes to their branch as a message
 * instead of saving them. Initialize loads the customer, fills the bindable fields on the UI
 * thread and keeps the loaded customer as a backup. ReportChangesCommand validates the required
 * fields, compares each field with the backup and sends one text listing only the changed values,
 * then navigates back. The six validation commands share ValidateProperty, which checks for
 * non-blank text only once ShouldValidate is on and shows a failure as a toast.
 */
using System.Windows.Input;
using Common.Interfaces;
using ElvoRo.Interfaces;
using ElvoRo.Models;
using ElvoRo.Models.SubModels;
using ElvoRo.Resources;
using ElvoRo.Services.Core;
using ElvoRo.Utils;
using Microsoft.Maui.Dispatching;
using System.Text;

namespace ElvoRo.ViewModels
{
    public class EditMeinProfilViewModel : ViewModelBase
    {
        /// <summary>
        /// The services are held as factories and invoked at each use rather than resolved once.
        /// </summary>
        private readonly Func<ICustomerService> _customerService;
        private readonly Func<IMessageService> _messageService;
        private readonly IToastService _toastService;

        /// <summary>
        /// The customer as loaded, used as the old side of every comparison when changes are
        /// reported; while it is null, every field is compared against empty old values.
        /// </summary>
        private Customer? _backupCustomer;
        /// <summary>
        /// Backs ShouldValidate; it stays false until Initialize finishes, and while it is false
        /// every field counts as valid.
        /// </summary>
        private bool _shouldValidate;

        private string? _customerTitle;
        private string? _firstName;
        private string? _lastName;
        private string? _streetAndNo;
        private string? _zipCode;
        private string? _city;
        private string? _country;
        private string? _phoneNumber;
        private string? _mobileNumber;
        private string? _email;
        private string? _comments;
        /// <summary>
        /// Set just before the message is sent; once it is true, ReportChangesAsync returns at
        /// once, so repeated taps send at most one message.
        /// </summary>
        private bool _isMessageSent;

        public EditMeinProfilViewModel(ParamContainer paramContainer,
            Func<ICustomerService> customerService,
            Func<IMessageService> messageService,
            IToastService toastService)
            : base(paramContainer)
        {
            HeaderImage = "header_profile.jpg";
            Title = Labels.ChangeMyProfile;
            _customerService = customerService;
            _messageService = messageService;
            _toastService = toastService;
            // Each validation lambda reads its property when it runs, so it checks the current
            // value, not the value at construction.
            ReportChangesCommand = new Command(async () => await ReportChangesAsync());
            ValidateFirstNameCommand = new ValidationCommand(async () => await ValidateProperty(FirstName, Labels.FirstNameIsRequired));
            ValidateLastNameCommand = new ValidationCommand(async () => await ValidateProperty(LastName, Labels.LastNameIsRequired));
            ValidateStreetAndNoCommand = new ValidationCommand(async () => await ValidateProperty(StreetAndNo, Labels.StreetAndNoIsRequired));
            ValidateZipCodeCommand = new ValidationCommand(async () => await ValidateProperty(ZipCode, Labels.ZipCodeIsRequired));
            ValidateCityCommand = new ValidationCommand(async () => await ValidateProperty(City, Labels.CityIsRequired));
            ValidateCountryCommand = new ValidationCommand(async () => await ValidateProperty(Country, Labels.CountryIsRequired));
        }

        public override async Task Initialize()
        {
            using var unitOfWork = _unitOfWorkFactory();
            var customer = await _customerService().GetCustomer(unitOfWork);
            // The fields are cleared and filled once before and once after the page has appeared.
            // The backup is stored and validation turned on only after the second pass, so any
            // check that runs while the values change passes.
            await SetEmptyData();
            await SetData(customer);
            await WaitingForPageAppeared();
            await SetEmptyData();
            await SetData(customer);
            _backupCustomer = customer;
            ShouldValidate = true;
        }

        /// <summary>
        /// Clears every bindable field on the UI thread, including Comments, and waits until that
        /// has run.
        /// </summary>
        private async Task SetEmptyData()
        {
            await Application.Current!.Dispatcher.DispatchAsync(() =>
            {
                CustomerTitle = null;
                FirstName = null;
                LastName = null;
                StreetAndNo = null;
                ZipCode = null;
                City = null;
                Country = null;
                PhoneNumber = null;
                MobileNumber = null;
                Email = null;
                Comments = null;
            });
        }

        /// <summary>
        /// Copies the customer onto the bindable fields on the UI thread; a null customer leaves
        /// the fields unchanged. Comments is not taken from the customer, so it stays as
        /// SetEmptyData left it.
        /// </summary>
        private async Task SetData(Customer customer)
        {
            if (customer == null)
                return;

            await Application.Current!.Dispatcher.DispatchAsync(() =>
            {
                // A missing address leaves its fields empty; a failure is logged and leaves the
                // fields set up to that point.
                try
                {
                    CustomerTitle = customer.Title;
                    FirstName = customer.FirstName;
                    LastName = customer.LastName;
                    StreetAndNo = customer.Address?.StreetAndNo;
                    ZipCode = customer.Address?.Zip;
                    City = customer.Address?.City;
                    Country = customer.Address?.Country;
                    PhoneNumber = customer.Communication?.TelephoneHome;
                    MobileNumber = customer.Communication?.TelephoneMobile;
                    Email = customer.Communication?.Email;
                }
                catch (Exception ex)
                {
                    _logger?.LogError(ex, "Fehler in ChangeDetailsViewModel");
                }
            });
        }

        public string? CustomerTitle
        {
            get => _customerTitle;
            set => SetProperty(ref _customerTitle, value);
        }

        public bool ShouldValidate
        {
            get => _shouldValidate;
            set => SetProperty(ref _shouldValidate, value);
        }

        public string? FirstName
        {
            get => _firstName;
            set => SetProperty(ref _firstName, value);
        }

        public string? LastName
        {
            get => _lastName;
            set => SetProperty(ref _lastName, value);
        }

        public string? StreetAndNo
        {
            get => _streetAndNo;
            set => SetProperty(ref _streetAndNo, value);
        }

        public string? ZipCode
        {
            get => _zipCode;
            set => SetProperty(ref _zipCode, value);
        }

        public string? City
        {
            get => _city;
            set => SetProperty(ref _city, value);
        }

        public string? Country
        {
            get => _country;
            set => SetProperty(ref _country, value);
        }

        public string? PhoneNumber
        {
            get => _phoneNumber;
            set => SetProperty(ref _phoneNumber, value);
        }

        public string? MobileNumber
        {
            get => _mobileNumber;
            set => SetProperty(ref _mobileNumber, value);
        }

        public string? Email
        {
            get => _email;
            set => SetProperty(ref _email, value);
        }

        public string? Comments
        {
            get => _comments;
            set => SetProperty(ref _comments, value);
        }

        public ICommand ReportChangesCommand { get; }

        public IValidationCommand ValidateFirstNameCommand { get; }
        public IValidationCommand ValidateLastNameCommand { get; }
        public IValidationCommand ValidateStreetAndNoCommand { get; }
        public IValidationCommand ValidateZipCodeCommand { get; }
        public IValidationCommand ValidateCityCommand { get; }
        public IValidationCommand ValidateCountryCommand { get; }

        /// <summary>
        /// Dismisses any toast, then runs the six required-field commands in order. The &amp;&amp;
        /// chain stops at the first ExecuteAsync that returns false; for example, a false result
        /// for LastName means the street, zip, city and country checks do not run.
        /// </summary>
        public async Task<bool> ValidateAllFieldsAsync()
        {
            _toastService.DismissLastToast();
            if (await ValidateFirstNameCommand.ExecuteAsync()
                && await ValidateLastNameCommand.ExecuteAsync()
                && await ValidateStreetAndNoCommand.ExecuteAsync()
                && await ValidateZipCodeCommand.ExecuteAsync()
                && await ValidateCityCommand.ExecuteAsync()
                && await ValidateCountryCommand.ExecuteAsync()
            )
                return true;

            return false;
        }

        /// <summary>
        /// Runs the check, shows or clears the toast for it, and returns the result to the
        /// validation command.
        /// </summary>
        private async Task<bool> ValidateProperty(string value, string errorText)
        {
            var isValid = IsPropertyValid(value);
            await DisplayValidationResultAsync(isValid, errorText);
            return isValid;
        }

        /// <summary>
        /// A value is valid when it is not null, empty or whitespace, but only while ShouldValidate
        /// is true; before that every value passes. Example: "  " fails once validation is on.
        /// </summary>
        public bool IsPropertyValid(string? value)
        {
            if (ShouldValidate)
            {
                return !string.IsNullOrWhiteSpace(value);
            }
            return true;
        }

        /// <summary>
        /// The previous toast is always dismissed first, so a valid field also clears an earlier
        /// error toast.
        /// </summary>
        private async Task DisplayValidationResultAsync(bool isValid, string message)
        {
            _toastService.DismissLastToast();
            if (!isValid)
                await _toastService.LongToastAsync(message);
        }

        /// <summary>
        /// Builds a message to the branch with a new id, the current UTC time, no reply reference
        /// and a fixed subject, and hands it to the message service.
        /// </summary>
        private async Task SendMessage(string messageContent)
        {
            var guid = Guid.NewGuid();
            var message = new Message
            {
                Id = guid,
                RecipientType = RecipientType.Branch,
                CreatedAt = DateTime.UtcNow,
                ReplyOnMessageId = null,
                Subject = "Kontaktdatenänderung",
                Content = messageContent,
            };
            await _messageService().SendMessageAsync(message);
        }

        /// <summary>
        /// Returns one line "label: value" when the old and new values differ, and an empty string
        /// when they are equal. A blank new value is written as *gelöscht*. Example: old "Bonn" and
        /// new "Köln" with label City give City: "Köln" plus a line break; old null and new "" also
        /// differ and give City: *gelöscht*.
        /// </summary>
        private static string CreateMessageContent(string? oldValue, string? newValue, string label)
        {
            var sb = new StringBuilder();
            if (oldValue != newValue)
            {
                sb.Append($"{label}: ");
                if (string.IsNullOrWhiteSpace(newValue))
                    sb.Append("*gelöscht*");
                else
                    sb.Append($"\"{newValue}\"");
                sb.AppendLine();
            }
            return sb.ToString();
        }

        /// <summary>
        /// A missing backup customer or address is compared as empty old values.
        /// </summary>
        private string CompareDifferencesAndCreateMessage()
        {
            var sb = new StringBuilder();
            sb.Append(CreateMessageContent(_backupCustomer?.Title, _customerTitle, Labels.CustomerTitle));
            sb.Append(CreateMessageContent(_backupCustomer?.FirstName, _firstName, Labels.FirstName));
            sb.Append(CreateMessageContent(_backupCustomer?.LastName, _lastName, Labels.LastName));
            sb.Append(CreateMessageContent(_backupCustomer?.Address?.StreetAndNo, _streetAndNo, Labels.StreetAndNo));
            sb.Append(CreateMessageContent(_backupCustomer?.Address?.Zip, _zipCode, Labels.ZipCode));
            sb.Append(CreateMessageContent(_backupCustomer?.Address?.City, _city, Labels.City));
            sb.Append(CreateMessageContent(_backupCustomer?.Address?.Country, _country, Labels.Country));
            sb.Append(CreateMessageContent(_backupCustomer?.Communication?.TelephoneHome, _phoneNumber, Labels.PhoneNumber));
            sb.Append(CreateMessageContent(_backupCustomer?.Communication?.TelephoneMobile, _mobileNumber, Labels.MobileNumber));
            sb.Append(CreateMessageContent(_backupCustomer?.Communication?.Email, _email, Labels.Email));
            // Comments has no stored counterpart, so null is the old value: any non-null comment
            // produces a line, and a null one adds nothing.
            sb.Append(CreateMessageContent(null, _comments, Labels.Comments));
            return sb.ToString();
        }

        /// <summary>
        /// The steps run in this order: the sent flag, validation, the busy indicator, then the
        /// change text. A blank text means nothing changed, and only a toast is shown. Any
        /// exception is logged and shown as an alert. The finally block hides the busy indicator on
        /// every exit, including the early returns.
        /// </summary>
        private async Task ReportChangesAsync()
        {
            try
            {
                if (_isMessageSent)
                    return;

                if (!await ValidateAllFieldsAsync())
                    return;

                await DisplayAwaiterAsync();

                var messageContent = CompareDifferencesAndCreateMessage();
                if (string.IsNullOrWhiteSpace(messageContent))
                {
                    await _toastService.LongToastAsync(Labels.MadeNoChanges);
                    return;
                }

                _isMessageSent = true;
                await SendMessage(messageContent);
                await DoGoBackToMeinProfil();
            }
            catch (Exception ex)
            {
                _logger?.LogCritical(ex, "Fehler bei Nachrichten senden.");
                _alertService.DisplayAlert(Labels.Error, Labels.ErrorSendMessage, Labels.Ok);
            }
            finally
            {
                HideAwaiter();
            }
        }

        /// <summary>
        /// Navigates to the profile route first, then shows the success toast.
        /// </summary>
        private async Task DoGoBackToMeinProfil()
        {
            await Shell.Current.GoToAsync("MeinProfilPage");
            await _toastService.LongToastAsync(Labels.MessageSentSuccess);
        }
    }
}
