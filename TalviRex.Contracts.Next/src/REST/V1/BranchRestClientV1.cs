/*
 * Exposes a versioned branch HTTP API as one typed async method per endpoint. Each method builds a
 * path relative to the base address from ApiVersion plus a resource segment, then passes it, with
 * an optional DTO body, to the inherited GetAsync, PostAsync, PutAsync or DeleteAsync helpers.
 * Login and Ping go through PostWithoutAuthenticationAsync instead. LoginBranchAsync stores the
 * application key and licence id on the instance, and DoLoginAsync later reads them and keeps the
 * returned token in the inherited _bearerToken field. Most resources share one shape: a list
 * filtered by a customerId query, get, put and delete with the id in the path, create by posting
 * to the collection, and for some a Refresh post.
 */
using System;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using TalviRex.Contracts.Next.Dtos;
using TalviRex.Contracts.Next.Dtos.SubDtos;
using TalviRex.Contracts.Next.Request;
using TalviRex.Contracts.Next.Response;
using System.Net.Http;
using System.Collections.Generic;

namespace TalviRex.Contracts.Next.REST.V1
{
    /// <summary>
    /// Sealed client for the v1 branch routes; every path it builds starts with ApiVersion and is
    /// resolved against the BaseUrl handed to the base constructor.
    /// </summary>
    public sealed class BranchRestClientV1 : RestClientBase
    {
        /// <summary>
        /// Credentials written by LoginBranchAsync and read by DoLoginAsync; if DoLoginAsync runs
        /// before LoginBranchAsync has set them, the login DTO carries null values.
        /// </summary>
        private string _applicationKey;
        private string _licenceId;

        /// <summary>
        /// Resource path segments. Several methods write the same segment as a string literal
        /// instead of using these constants, so renaming a route means changing both the constant
        /// and the literals.
        /// </summary>
        private const string _appointmentUri = "Appointments";
        private const string _audiogramsUri = "Audiograms";
        private const string _branchesUri = "Branches";
        private const string _contactLensesUri = "ContactLenses";
        private const string _customersUri = "Customers";
        private const string _deviceUri = "Devices";
        private const string _doctorsUri = "Doctors";
        private const string _glassesUri = "Glasses";
        private const string _hearingSystemsUri = "HearingSystems";
        private const string _messagesUri = "Messages";
        private const string _migrationUri = "Migrations";
        private const string _ordersUri = "Orders";
        private const string _registrationUri = "Registration";
        private const string _serviceUri = "Services";
        private const string _settingsUri = "Settings";

        /// <summary>
        /// Prefix of every request path in this class; for example GetBranchAsync produces
        /// api/v1/Branches/{branchId}.
        /// </summary>
        protected override string ApiVersion
        {
            get { return "api/v1"; }
        }

        /// <summary>
        /// The base address is the inherited BaseUrl, not a caller argument; the logger and client
        /// factory are passed to the base constructor unchanged.
        /// </summary>
        public BranchRestClientV1(ILogger<BranchRestClientV1> logger, IHttpClientFactory httpClientFactory)
            : base(BaseUrl, logger, httpClientFactory)
        {

        }

        /// <summary>
        /// Stores the credentials and logs in only when IsAuthenticated() is false. On an already
        /// authenticated instance the passed key and licence id are ignored and the existing token
        /// is returned, so a different licence id has no effect through this method until
        /// authentication lapses.
        /// </summary>
        public async Task<string> LoginBranchAsync(string applicationKey, string licenceId)
        {
            if (!IsAuthenticated())
            {
                _applicationKey = applicationKey;
                _licenceId = licenceId;
                // The fields must be assigned first because DoLoginAsync takes no parameters and
                // reads them directly.
                await DoLoginAsync();
            }

            // Returns whatever _bearerToken holds after the optional login, whether newly set or
            // kept from before.
            return _bearerToken;
        }

        public async Task PingAsync()
        {
            // Uses the same unauthenticated post helper as login, with an empty string as body;
            // the response is discarded.
            await PostWithoutAuthenticationAsync<string>($"{ApiVersion}/Ping", "");
        }

        /// <summary>
        /// Posts a BranchLoginDTO built from the stored fields to Authentication/LoginBranch and
        /// overwrites _bearerToken with the string response, replacing any earlier token.
        /// </summary>
        protected override async Task DoLoginAsync()
        {
            var token = await PostWithoutAuthenticationAsync<BranchLoginDTO, string>($"{ApiVersion}/Authentication/LoginBranch", new BranchLoginDTO
            {
                ApplicationKey = _applicationKey,
                LicenceId = _licenceId
            });

            _bearerToken = token;
        }

        /// <summary>
        /// A Guid interpolates in its default hyphenated form, so the request reads
        /// api/v1/Appointments?customerId=xxxxxxxx-xxxx-xxxx-xxxx-xxxxxxxxxxxx.
        /// </summary>
        public async Task<IList<AppointmentV1ApiDTO>> GetAppointmentsOfCustomerAsync(Guid customerId)
        {
            return await GetAsync<IList<AppointmentV1ApiDTO>>($"{ApiVersion}/{_appointmentUri}?customerId={customerId}");
        }

        public async Task<AppointmentV1ApiDTO> GetAppointmentAsync(Guid appointmentId)
        {
            return await GetAsync<AppointmentV1ApiDTO>($"{ApiVersion}/{_appointmentUri}/{appointmentId}");
        }

        public async Task PostAppointmentAsync(AppointmentCreateV1ApiDTO request)
        {
            // Unlike most create calls here, this uses the two-type PostAsync overload with Object
            // as the response type; the deserialised result is discarded.
            await PostAsync<AppointmentCreateV1ApiDTO, Object>($"{ApiVersion}/Appointments", request);
        }

        public async Task PutAppointmentAsync(Guid appointmentId, AppointmentUpdateV1ApiDTO request)
        {
            await PutAsync<AppointmentUpdateV1ApiDTO>($"{ApiVersion}/{_appointmentUri}/{appointmentId}", request);
        }

        /// <summary>
        /// Refresh posts a whole batch DTO to the collection's Refresh sub-route; no id appears in
        /// the path.
        /// </summary>
        public async Task RefreshAppointmentsAsync(AppointmentsRefreshV1ApiDTO request)
        {
            await PostAsync<AppointmentsRefreshV1ApiDTO>($"{ApiVersion}/Appointments/Refresh", request);
        }

        public async Task DeleteAppointmentAsync(Guid appointmentId)
        {
            await DeleteAsync($"{ApiVersion}/{_appointmentUri}/{appointmentId}");
        }

        /// <summary>
        /// Same list, get, create, update, refresh and delete layout as appointments, against the
        /// Audiograms segment.
        /// </summary>
        public async Task<IList<AudiogramV1ApiDTO>> GetAudiogramsOfCustomerAsync(Guid customerId)
        {
            return await GetAsync<IList<AudiogramV1ApiDTO>>($"{ApiVersion}/{_audiogramsUri}?customerId={customerId}");
        }

        public async Task<AudiogramV1ApiDTO> GetAudiogramAsync(Guid audiogramId)
        {
            return await GetAsync<AudiogramV1ApiDTO>($"{ApiVersion}/{_audiogramsUri}/{audiogramId}");
        }

        public async Task PostAudiogramAsync(AudiogramCreateV1ApiDTO request)
        {
            await PostAsync<AudiogramCreateV1ApiDTO>($"{ApiVersion}/Audiograms", request);
        }

        public async Task PutAudiogramAsync(Guid audiogramId, AudiogramUpdateV1ApiDTO request)
        {
            await PutAsync<AudiogramUpdateV1ApiDTO>($"{ApiVersion}/{_audiogramsUri}/{audiogramId}", request);
        }

        public async Task RefreshAudiogramsAsync(AudiogramsRefreshV1ApiDTO request)
        {
            await PostAsync<AudiogramsRefreshV1ApiDTO>($"{ApiVersion}/Audiograms/Refresh", request);
        }

        public async Task DeleteAudiogramAsync(Guid audiogramId)
        {
            await DeleteAsync($"{ApiVersion}/{_audiogramsUri}/{audiogramId}");
        }

        /// <summary>
        /// Lists branches with no filter or query string, unlike the per-customer lists.
        /// </summary>
        public async Task<IList<BranchV1ApiDTO>> GetBranchesAsync()
        {
            return await GetAsync<IList<BranchV1ApiDTO>>($"{ApiVersion}/Branches");
        }

        public async Task<BranchV1ApiDTO> GetBranchAsync(Guid branchId)
        {
            return await GetAsync<BranchV1ApiDTO>($"{ApiVersion}/{_branchesUri}/{branchId}");
        }

        public async Task PostBranchAsync(BranchCreateV1ApiDTO request)
        {
            await PostAsync<BranchCreateV1ApiDTO>($"{ApiVersion}/Branches", request);
        }

        public async Task PutBranchAsync(Guid branchId, BranchUpdateV1ApiDTO request)
        {
            await PutAsync<BranchUpdateV1ApiDTO>($"{ApiVersion}/{_branchesUri}/{branchId}", request);
        }

        public async Task DeleteBranchAsync(Guid branchId)
        {
            await DeleteAsync($"{ApiVersion}/{_branchesUri}/{branchId}");
        }

        /// <summary>
        /// Contact lens list, item, create, update, refresh and delete calls, with the customer
        /// filter as a query parameter and the lens id in the path.
        /// </summary>
        public async Task<IList<ContactLensV1ApiDTO>> GetContactLensesOfCustomerAsync(Guid customerId)
        {
            return await GetAsync<IList<ContactLensV1ApiDTO>>($"{ApiVersion}/{_contactLensesUri}?customerId={customerId}");
        }

        public async Task<ContactLensV1ApiDTO> GetContactLensAsync(Guid contactLensesId)
        {
            return await GetAsync<ContactLensV1ApiDTO>($"{ApiVersion}/{_contactLensesUri}/{contactLensesId}");
        }

        public async Task PostContactLensAsync(ContactLensCreateV1ApiDTO request)
        {
            await PostAsync<ContactLensCreateV1ApiDTO>($"{ApiVersion}/ContactLenses", request);
        }

        public async Task PutContactLensAsync(Guid contactLensesId, ContactLensUpdateV1ApiDTO request)
        {
            await PutAsync<ContactLensUpdateV1ApiDTO>($"{ApiVersion}/{_contactLensesUri}/{contactLensesId}", request);
        }

        public async Task RefreshContactLensListAsync(ContactLensesRefreshV1ApiDTO request)
        {
            await PostAsync<ContactLensesRefreshV1ApiDTO>($"{ApiVersion}/ContactLenses/Refresh", request);
        }

        public async Task DeleteContactLensAsync(Guid contactLensesId)
        {
            await DeleteAsync($"{ApiVersion}/{_contactLensesUri}/{contactLensesId}");
        }

        /// <summary>
        /// With branchId null no query string is added and the whole Customers collection is
        /// requested; with a value, branchId becomes the only query parameter.
        /// </summary>
        public async Task<IList<CustomerV1ApiDTO>> GetCustomersOfBranchAsync(Guid? branchId = null)
        {
            var requestUrl = $"{ApiVersion}/Customers";
            if (branchId.HasValue)
            {
                // The nullable Guid interpolates as its underlying value, so this yields
                // ?branchId= followed by the hyphenated id.
                requestUrl += $"?branchId={branchId}";
            }

            return await GetAsync<IList<CustomerV1ApiDTO>>(requestUrl);
        }

        public async Task<CustomerV1ApiDTO> GetCustomerAsync(Guid customerId)
        {
            return await GetAsync<CustomerV1ApiDTO>($"{ApiVersion}/{_customersUri}/{customerId}");
        }

        public async Task PostCustomerAsync(CustomerCreateV1ApiDTO request)
        {
            await PostAsync<CustomerCreateV1ApiDTO>($"{ApiVersion}/Customers", request);
        }

        public async Task PutCustomerAsync(Guid customerId, CustomerUpdateV1ApiDTO request)
        {
            await PutAsync<CustomerUpdateV1ApiDTO>($"{ApiVersion}/{_customersUri}/{customerId}", request);
        }

        public async Task DeleteCustomerAsync(Guid customerId)
        {
            await DeleteAsync($"{ApiVersion}/{_customersUri}/{customerId}");
        }

        /// <summary>
        /// Credentials are addressed as a sub-resource of one customer:
        /// api/v1/Customers/{customerId}/Credentials.
        /// </summary>
        public async Task<CredentialsV1ApiDTO> GetCustomerCredentials(Guid customerId)
        {
            return await GetAsync<CredentialsV1ApiDTO>($"{ApiVersion}/{_customersUri}/{customerId}/Credentials");
        }

        public async Task<IList<DeviceV1ApiDTO>> GetDevicesOfCustomerAsync(Guid customerId)
        {
            // Here the customer id goes into the path under DevicesOfCustomer instead of a
            // customerId query parameter as for the other per-customer lists.
            return await GetAsync<IList<DeviceV1ApiDTO>>($"{ApiVersion}/{_deviceUri}/DevicesOfCustomer/{customerId}");
        }

        /// <summary>
        /// Returns a list although the name is singular; the timestamp is converted by ToUrlFormat
        /// and appended as the final path segment, giving api/v1/Devices/{date}, not a query
        /// parameter.
        /// </summary>
        public async Task<IList<DeviceV1ApiDTO>> GetDeviceAsync(DateTime lastChangeGreaterThan)
        {
            var date = ToUrlFormat(lastChangeGreaterThan);
            return await GetAsync<IList<DeviceV1ApiDTO>>(ApiVersion + "/Devices/" + date);
        }

        public async Task DeleteDeviceAsync(Guid deviceId)
        {
            await DeleteAsync($"{ApiVersion}/{_deviceUri}/{deviceId}");
        }

        /// <summary>
        /// Lists doctors with no filter; the later doctor calls mix the _doctorsUri constant and a
        /// verbatim literal for the same segment.
        /// </summary>
        public async Task<IList<DoctorV1ApiDTO>> GetDoctorsAsync()
        {
            return await GetAsync<IList<DoctorV1ApiDTO>>($"{ApiVersion}/Doctors");
        }

        public async Task<DoctorV1ApiDTO> GetDoctorAsync(Guid doctorId)
        {
            return await GetAsync<DoctorV1ApiDTO>($"{ApiVersion}/{_doctorsUri}/{doctorId}");
        }

        public async Task PostDoctorAsync(DoctorCreateV1ApiDTO request)
        {
            await PostAsync<DoctorCreateV1ApiDTO>(ApiVersion + @"/Doctors", request);
        }

        public async Task PutDoctorAsync(Guid doctorId, DoctorUpdateV1ApiDTO request)
        {
            await PutAsync<DoctorUpdateV1ApiDTO>($"{ApiVersion}/{_doctorsUri}/{doctorId}", request);
        }

        public async Task DeleteDoctorAsync(Guid doctorId)
        {
            await DeleteAsync($"{ApiVersion}/{_doctorsUri}/{doctorId}");
        }

        /// <summary>
        /// Glasses follow the per-customer pattern: customerId query for the list, id in the path
        /// for get, put and delete, and a Refresh post for batches.
        /// </summary>
        public async Task<IList<GlassesV1ApiDTO>> GetGlassesOfCustomerAsync(Guid customerId)
        {
            return await GetAsync<IList<GlassesV1ApiDTO>>($"{ApiVersion}/{_glassesUri}?customerId={customerId}");
        }

        public async Task<GlassesV1ApiDTO> GetGlassesAsync(Guid glassesId)
        {
            return await GetAsync<GlassesV1ApiDTO>($"{ApiVersion}/{_glassesUri}/{glassesId}");
        }

        public async Task PostGlassesAsync(GlassesCreateV1ApiDTO request)
        {
            await PostAsync<GlassesCreateV1ApiDTO>($"{ApiVersion}/Glasses", request);
        }

        public async Task PutGlassesAsync(Guid glassesId, GlassesUpdateV1ApiDTO request)
        {
            await PutAsync<GlassesUpdateV1ApiDTO>($"{ApiVersion}/{_glassesUri}/{glassesId}", request);
        }

        public async Task RefreshGlassesListAsync(GlassesListRefreshV1ApiDTO request)
        {
            await PostAsync<GlassesListRefreshV1ApiDTO>($"{ApiVersion}/Glasses/Refresh", request);
        }

        public async Task DeleteGlassesAsync(Guid glassesId)
        {
            await DeleteAsync($"{ApiVersion}/{_glassesUri}/{glassesId}");
        }

        /// <summary>
        /// Hearing system calls reuse the same pattern against the HearingSystems segment.
        /// </summary>
        public async Task<IList<HearingSystemV1ApiDTO>> GetHearingSystemsOfCustomerAsync(Guid customerId)
        {
            return await GetAsync<IList<HearingSystemV1ApiDTO>>($"{ApiVersion}/{_hearingSystemsUri}?customerId={customerId}");
        }

        public async Task<HearingSystemV1ApiDTO> GetHearingSystemAsync(Guid hearingSystemId)
        {
            return await GetAsync<HearingSystemV1ApiDTO>($"{ApiVersion}/{_hearingSystemsUri}/{hearingSystemId}");
        }

        public async Task PostHearingSystemAsync(HearingSystemCreateV1ApiDTO request)
        {
            await PostAsync<HearingSystemCreateV1ApiDTO>($"{ApiVersion}/HearingSystems", request);
        }

        public async Task PutHearingSystemAsync(Guid hearingSystemId, HearingSystemUpdateV1ApiDTO request)
        {
            await PutAsync<HearingSystemUpdateV1ApiDTO>($"{ApiVersion}/{_hearingSystemsUri}/{hearingSystemId}", request);
        }

        /// <summary>
        /// The returned true is a constant produced after the awaited post completes and carries
        /// nothing from the response body.
        /// </summary>
        public async Task<bool> RefreshHearingSystemsAsync(HearingSystemsRefreshV1ApiDTO request)
        {
            await PostAsync<HearingSystemsRefreshV1ApiDTO>($"{ApiVersion}/HearingSystems/Refresh", request);
            return true;
        }

        public async Task DeleteHearingSystemAsync(Guid hearingSystemId)
        {
            await DeleteAsync($"{ApiVersion}/{_hearingSystemsUri}/{hearingSystemId}");
        }

        /// <summary>
        /// Builds the query string step by step: recipient is always present and opens with '?', so
        /// each optional filter can be appended with '&amp;', and a filter left null is omitted.
        /// Example: recipient R, onlyUnread true, customerId set gives
        /// ?recipient=R&amp;onlyUnread=True&amp;customerId={guid}.
        /// </summary>
        public async Task<IList<MessageV1ApiDTO>> GetMessagesAsync(RecipientTypeV1ApiDTO recipient, bool? onlyUnread = null,
            Guid? branchId = null, Guid? customerId = null, DateTime? lastChangeGreaterThan = null, bool? includeDeletedFromBranch = null)
        {
            // An enum interpolates as its member name, or as its number when the value has no
            // defined name.
            var requestUrl = $"{ApiVersion}/{_messagesUri}?recipient={recipient}";

            if (onlyUnread.HasValue)
            {
                // bool values interpolate capitalised, as True or False.
                requestUrl += $"&onlyUnread={onlyUnread}";
            }

            if (branchId.HasValue)
            {
                requestUrl += $"&branchId={branchId}";
            }

            if (customerId.HasValue)
            {
                requestUrl += $"&customerId={customerId}";
            }

            if (lastChangeGreaterThan.HasValue)
            {
                // The date alone is formatted by ToUrlFormat instead of default interpolation, the
                // same conversion GetDeviceAsync uses.
                var date = ToUrlFormat(lastChangeGreaterThan.Value);
                requestUrl += "&lastChangeGreaterThan=" + date;
            }

            if (includeDeletedFromBranch.HasValue)
            {
                requestUrl += $"&includeDeletedFromBranch={includeDeletedFromBranch}";
            }

            return await GetAsync<IList<MessageV1ApiDTO>>(requestUrl);
        }

        public async Task PostMessageAsync(MessageCreateV1ApiDTO request)
        {
            await PostAsync<MessageCreateV1ApiDTO>(ApiVersion + "/Messages", request);
        }

        public async Task PutMessageAsync(Guid messageId, bool isRead, bool isDeleted)
        {
            // Both flags always travel in the query string and the body is an empty string, e.g.
            // api/v1/Messages/{id}?isRead=True&isDeleted=False.
            await PutAsync<string>($"{ApiVersion}/{_messagesUri}/{messageId}?isRead={isRead}&isDeleted={isDeleted}", "");
        }

        public async Task DeleteMessageAsync(Guid messageId)
        {
            await DeleteAsync($"{ApiVersion}/{_messagesUri}/{messageId}");
        }

        /// <summary>
        /// Posts a null body to the Migrations collection and returns the response deserialised as
        /// a Guid.
        /// </summary>
        public async Task<Guid> StartMigrationAsync()
        {
            return await PostAsync<object, Guid>(ApiVersion + "/Migrations", null);
        }

        public async Task PostMigrationAsync(Guid migrationId, MigrationDataV1ApiDTO request)
        {
            // Migration data is posted to Migrations/StartMigration/{migrationId}, with the id in
            // the path rather than in the DTO.
            await PostAsync<MigrationDataV1ApiDTO>($"{ApiVersion}/{_migrationUri}/StartMigration/{migrationId}", request);
        }

        /// <summary>
        /// Fetches state with a POST, not a GET, sending the licence id in a MigrationStateRequest
        /// body to Migrations/GetState.
        /// </summary>
        public async Task<MigrationStateV1ApiDTO> GetMigrationStateAsync(string licenceId)
        {
            return await PostAsync<MigrationStateRequest, MigrationStateV1ApiDTO>(ApiVersion + "/Migrations/GetState", new MigrationStateRequest
            {
                LicenceId = licenceId
            });
        }

        /// <summary>
        /// Order calls follow the per-customer pattern without a Refresh route.
        /// </summary>
        public async Task<IList<OrderV1ApiDTO>> GetOrdersOfCustomerAsync(Guid customerId)
        {
            return await GetAsync<IList<OrderV1ApiDTO>>($"{ApiVersion}/{_ordersUri}?customerId={customerId}");
        }

        public async Task<OrderV1ApiDTO> GetOrderAsync(Guid orderId)
        {
            return await GetAsync<OrderV1ApiDTO>($"{ApiVersion}/{_ordersUri}/{orderId}");
        }

        public async Task PostOrderAsync(OrderCreateV1ApiDTO request)
        {
            await PostAsync<OrderCreateV1ApiDTO>($"{ApiVersion}/Orders", request);
        }

        public async Task PutOrderAsync(Guid orderId, OrderUpdateV1ApiDTO request)
        {
            await PutAsync<OrderUpdateV1ApiDTO>($"{ApiVersion}/{_ordersUri}/{orderId}", request);
        }

        public async Task DeleteOrderAsync(Guid orderId)
        {
            await DeleteAsync($"{ApiVersion}/{_ordersUri}/{orderId}");
        }

        /// <summary>
        /// Registration has no id in its route: get, register and delete all target
        /// api/v1/Registration.
        /// </summary>
        public async Task<RegistrationV1ApiDTO> GetCurrentLicenceAsync()
        {
            return await GetAsync<RegistrationV1ApiDTO>(ApiVersion + "/Registration");
        }

        /// <summary>
        /// Uses the two-type PostAsync overload so the RegistrationResponse body is returned to the
        /// caller.
        /// </summary>
        public async Task<RegistrationResponse> RegisterLicenceAsync(RegistrationRequest request)
        {
            return await PostAsync<RegistrationRequest, RegistrationResponse>(ApiVersion + "/Registration", request);
        }

        public async Task RegisterMigrationLicenceAsync(MigrationRegistrationRequest request)
        {
            // Migration registrations go to the Registration/Migration sub-route and return
            // nothing.
            await PostAsync<MigrationRegistrationRequest>($"{ApiVersion}/Registration/Migration", request);
        }

        public async Task DeleteCurrentLicenceAsync()
        {
            await DeleteAsync(ApiVersion + "/Registration");
        }

        public async Task<IList<ServiceV1ApiDTO>> GetServicesOfCustomerAsync(Guid customerId)
        {
            return await GetAsync<IList<ServiceV1ApiDTO>>($"{ApiVersion}/{_serviceUri}?customerId={customerId}");
        }

        public async Task<ServiceV1ApiDTO> GetServiceAsync(Guid serviceId)
        {
            return await GetAsync<ServiceV1ApiDTO>($"{ApiVersion}/{_serviceUri}/{serviceId}");
        }

        public async Task PostServiceAsync(ServiceCreateV1ApiDTO request)
        {
            // Like PostAppointmentAsync, this uses the two-type overload with object as the
            // response type and discards the result.
            await PostAsync<ServiceCreateV1ApiDTO, object>($"{ApiVersion}/Services", request);
        }

        public async Task PutServiceAsync(Guid serviceId, ServiceUpdateV1ApiDTO request)
        {
            await PutAsync<ServiceUpdateV1ApiDTO>($"{ApiVersion}/{_serviceUri}/{serviceId}", request);
        }

        /// <summary>
        /// Service calls follow the per-customer pattern, including a Refresh post for batches.
        /// </summary>
        public async Task RefreshServicesAsync(ServicesRefreshV1ApiDTO request)
        {
            await PostAsync<ServicesRefreshV1ApiDTO>($"{ApiVersion}/Services/Refresh", request);
        }

        public async Task DeleteServiceAsync(Guid serviceId)
        {
            await DeleteAsync($"{ApiVersion}/{_serviceUri}/{serviceId}");
        }

        /// <summary>
        /// Settings use fixed sub-routes with no id, and each get has a put taking the same DTO
        /// type, so a value read here can be sent back unchanged through PutAccentColorsAsync.
        /// </summary>
        public async Task<AccentColorsV1ApiDTO> GetAccentColorsAsync()
        {
            return await GetAsync<AccentColorsV1ApiDTO>(ApiVersion + "/Settings/AccentColors");
        }

        public async Task<CompanyLogoV1ApiDTO> GetCompanyLogoAsync()
        {
            return await GetAsync<CompanyLogoV1ApiDTO>(ApiVersion + "/Settings/CompanyLogo");
        }

        public async Task PutAccentColorsAsync(AccentColorsV1ApiDTO request)
        {
            await PutAsync<AccentColorsV1ApiDTO>(ApiVersion + "/Settings/AccentColors", request);
        }

        public async Task PutCompanyLogoAsync(CompanyLogoV1ApiDTO request)
        {
            await PutAsync<CompanyLogoV1ApiDTO>(ApiVersion + "/Settings/CompanyLogo", request);
        }

        /// <summary>
        /// Removes the logo through the CompanyLogo sub-route; accent colours have get and put but
        /// no delete in this class.
        /// </summary>
        public async Task DeleteCompanyLogoAsync()
        {
            await DeleteAsync(ApiVersion + "/Settings/CompanyLogo");
        }
    }
}
