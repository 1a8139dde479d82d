/*
 * Wraps version 2 of a branch-facing REST API with one typed method per endpoint. Each method
 * builds a relative path from the "api/v2" prefix, a resource segment constant, and optional ids
 * or query parameters. It then passes that path to an inherited Get, Post, Put, Delete, file or
 * stream helper and returns the deserialized result. Login state lives in inherited members:
 * LoginBranchAsync stores the branch credentials in fields, and DoLoginAsync posts them to obtain
 * the bearer token. Only PingAsync and DoLoginAsync use PostWithoutAuthenticationAsync; every
 * other call goes through the other helpers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using TalviRex.Contracts.Next.Dtos;
using TalviRex.Contracts.Next.Dtos.SubDtos;
using TalviRex.Contracts.Next.Request;
using TalviRex.Contracts.Next.Response;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;

namespace TalviRex.Contracts.Next.REST.V2
{
    /// <summary>
    /// Endpoints are grouped by resource, and each private const string names the path segment used
    /// by the methods after it. Renaming a server route therefore means changing one constant.
    /// </summary>
    public sealed class BranchRestClientV2 : RestClientBase
    {
        /// <summary>
        /// Prefix for every path built below. For example, GetBranchAsync(id) requests
        /// "api/v2/Branches/xxxxxxxx-xxxx-xxxx-xxxx-xxxxxxxxxxxx", because an interpolated Guid
        /// uses its default hyphenated format.
        /// </summary>
        protected override string ApiVersion => "api/v2";

        /// <summary>
        /// Branch credentials read by DoLoginAsync. They stay null until LoginBranchAsync runs
        /// while IsAuthenticated() is false.
        /// </summary>
        private string _applicationKey;
        private string _licenceId;

        /// <summary>
        /// Takes no address of its own: the base constructor receives the inherited BaseUrl
        /// together with the logger and the client factory.
        /// </summary>
        public BranchRestClientV2(ILogger<BranchRestClientV2> logger, IHttpClientFactory httpClientFactory) : base(BaseUrl, logger, httpClientFactory)
        {
        }

        /// <summary>
        /// Logs in only when IsAuthenticated() is false. Otherwise both arguments are ignored and
        /// the current token is returned, so calling again with other credentials does not switch
        /// branches while a session is active.
        /// </summary>
        public async Task<string> LoginBranchAsync(string applicationKey, string licenceId)
        {
            if (!IsAuthenticated())
            {
                // The fields must be set before DoLoginAsync, because that override takes no
                // parameters and reads them. They remain set for any later call to it.
                _applicationKey = applicationKey;
                _licenceId = licenceId;
                await DoLoginAsync();
            }

            // This is the token DoLoginAsync just stored, or the existing one when no login took
            // place.
            return _bearerToken;
        }

        public async Task PingAsync()
        {
            // Posts an empty string body through the unauthenticated helper and discards the
            // string result, so no token is involved.
            await PostWithoutAuthenticationAsync<string>($"{ApiVersion}/Ping", "");
        }

        /// <summary>
        /// Sends the stored key and licence as a BranchLoginDTO and treats the plain string
        /// response as the bearer token. If the fields are still null, the DTO is sent with null
        /// values rather than failing here.
        /// </summary>
        protected override async Task DoLoginAsync()
        {
            var token = await PostWithoutAuthenticationAsync<BranchLoginDTO, string>(
                $"{ApiVersion}/Authentication/LoginBranch",
                new BranchLoginDTO() { ApplicationKey = _applicationKey, LicenceId = _licenceId });

            // Replaces any previous token, so every later authenticated call uses the token from
            // the most recent login.
            _bearerToken = token;
        }

        /// <summary>
        /// Appointment lists are filtered by a customerId query parameter, while single
        /// appointments use the id as a path segment. Audiograms, contact lenses, glasses, hearing
        /// systems, orders, services and document metadata follow the same shape.
        /// </summary>
        private const string _appointmentUri = "Appointments";

        public async Task<IList<AppointmentV1ApiDTO>> GetAppointmentsOfCustomerAsync(Guid customerId)
        {
            // For customer c this becomes "api/v2/Appointments?customerId=c".
            return await GetAsync<IList<AppointmentV1ApiDTO>>($"{ApiVersion}/{_appointmentUri}?customerId={customerId}");
        }

        public async Task<AppointmentV1ApiDTO> GetAppointmentAsync(Guid appointmentId)
        {
            return await GetAsync<AppointmentV1ApiDTO>($"{ApiVersion}/{_appointmentUri}/{appointmentId}");
        }

        public async Task PostAppointmentAsync(AppointmentCreateV2ApiDTO request)
        {
            // Reads the response as object and discards it. Most other create calls use the
            // PostAsync overload inferred from the request alone; only this one and
            // PostServiceAsync name both type arguments.
            await PostAsync<AppointmentCreateV2ApiDTO, object>($"{ApiVersion}/{_appointmentUri}", request);
        }

        public async Task PutAppointmentAsync(Guid appointmentId, AppointmentUpdateV2ApiDTO request)
        {
            await PutAsync($"{ApiVersion}/{_appointmentUri}/{appointmentId}", request);
        }

        public async Task RefreshAppointmentsAsync(AppointmentsRefreshV2ApiDTO request)
        {
            // Refresh posts the whole request to the fixed sub-route "api/v2/Appointments/Refresh"
            // rather than to an id. Audiograms, contact lenses, glasses, hearing systems and
            // services have the same Refresh route.
            await PostAsync($"{ApiVersion}/{_appointmentUri}/Refresh", request);
        }

        public async Task DeleteAppointmentAsync(Guid appointmentId)
        {
            await DeleteAsync($"{ApiVersion}/{_appointmentUri}/{appointmentId}");
        }

        /// <summary>
        /// Audiogram routes mirror appointments: query filter by customer, id in the path, and a
        /// Refresh sub-route.
        /// </summary>
        private const string _audiogramsUri = "Audiograms";

        public async Task<IList<AudiogramV1ApiDTO>> GetAudiogramsOfCustomerAsync(Guid customerId)
        {
            return await GetAsync<IList<AudiogramV1ApiDTO>>($"{ApiVersion}/{_audiogramsUri}?customerId={customerId}");
        }

        public async Task<AudiogramV1ApiDTO> GetAudiogramAsync(Guid audiogramId)
        {
            return await GetAsync<AudiogramV1ApiDTO>($"{ApiVersion}/{_audiogramsUri}/{audiogramId}");
        }

        public async Task PostAudiogramAsync(AudiogramCreateV2ApiDTO request)
        {
            // The response of a create call is not returned, so callers that need the new record
            // must read it back with a get call.
            await PostAsync($"{ApiVersion}/{_audiogramsUri}", request);
        }

        public async Task PutAudiogramAsync(Guid audiogramId, AudiogramUpdateV2ApiDTO request)
        {
            await PutAsync($"{ApiVersion}/{_audiogramsUri}/{audiogramId}", request);
        }

        public async Task RefreshAudiogramsAsync(AudiogramsRefreshV2ApiDTO request)
        {
            await PostAsync($"{ApiVersion}/{_audiogramsUri}/Refresh", request);
        }

        public async Task DeleteAudiogramAsync(Guid audiogramId)
        {
            await DeleteAsync($"{ApiVersion}/{_audiogramsUri}/{audiogramId}");
        }

        /// <summary>
        /// Branch, doctor and newsletter lists take no filter at all, and their create and update
        /// calls use V1 DTOs.
        /// </summary>
        private const string _branchesUri = "Branches";

        public async Task<IList<BranchV1ApiDTO>> GetBranchesAsync()
        {
            // Sends no query string, so the result is whatever list the server returns for the
            // logged-in branch token.
            return await GetAsync<IList<BranchV1ApiDTO>>($"{ApiVersion}/{_branchesUri}");
        }

        public async Task<BranchV1ApiDTO> GetBranchAsync(Guid branchId)
        {
            return await GetAsync<BranchV1ApiDTO>($"{ApiVersion}/{_branchesUri}/{branchId}");
        }

        public async Task PostBranchAsync(BranchCreateV1ApiDTO request)
        {
            await PostAsync($"{ApiVersion}/{_branchesUri}", request);
        }

        public async Task PutBranchAsync(Guid branchId, BranchUpdateV1ApiDTO request)
        {
            await PutAsync($"{ApiVersion}/{_branchesUri}/{branchId}", request);
        }

        public async Task DeleteBranchAsync(Guid branchId)
        {
            await DeleteAsync($"{ApiVersion}/{_branchesUri}/{branchId}");
        }

        /// <summary>
        /// Contact lens routes use the same customer-query and id-path pattern, with a Refresh
        /// sub-route.
        /// </summary>
        private const string _contactLensesUri = "ContactLenses";

        public async Task<IList<ContactLensV1ApiDTO>> GetContactLensesOfCustomerAsync(Guid customerId)
        {
            return await GetAsync<IList<ContactLensV1ApiDTO>>($"{ApiVersion}/{_contactLensesUri}?customerId={customerId}");
        }

        public async Task<ContactLensV1ApiDTO> GetContactLensAsync(Guid contactLensesId)
        {
            return await GetAsync<ContactLensV1ApiDTO>($"{ApiVersion}/{_contactLensesUri}/{contactLensesId}");
        }

        public async Task PostContactLensAsync(ContactLensCreateV2ApiDTO request)
        {
            await PostAsync($"{ApiVersion}/{_contactLensesUri}", request);
        }

        public async Task PutContactLensAsync(Guid contactLensesId, ContactLensUpdateV2ApiDTO request)
        {
            await PutAsync($"{ApiVersion}/{_contactLensesUri}/{contactLensesId}", request);
        }

        public async Task RefreshContactLensListAsync(ContactLensesRefreshV2ApiDTO request)
        {
            await PostAsync($"{ApiVersion}/{_contactLensesUri}/Refresh", request);
        }

        public async Task DeleteContactLensAsync(Guid contactLensesId)
        {
            await DeleteAsync($"{ApiVersion}/{_contactLensesUri}/{contactLensesId}");
        }

        private const string _customersUri = "Customers";

        /// <summary>
        /// branchId is optional and adds the query string only when it has a value.
        /// </summary>
        public async Task<IList<CustomerV1ApiDTO>> GetCustomersOfBranchAsync(Guid? branchId = null)
        {
            var url = $"{ApiVersion}/{_customersUri}";

            // A null branchId gives "api/v2/Customers". A value b gives
            // "api/v2/Customers?branchId=b"; the path has no query yet, so '?' starts it.
            if (branchId.HasValue)
            {
                url += $"?branchId={branchId}";
            }

            return await GetAsync<IList<CustomerV1ApiDTO>>(url);
        }

        public async Task<CustomerV1ApiDTO> GetCustomerAsync(Guid customerId)
        {
            return await GetAsync<CustomerV1ApiDTO>($"{ApiVersion}/{_customersUri}/{customerId}");
        }

        public async Task PostCustomerAsync(CustomerCreateV2ApiDTO request)
        {
            await PostAsync($"{ApiVersion}/{_customersUri}", request);
        }

        public async Task PutCustomerAsync(Guid customerId, CustomerUpdateV2ApiDTO request)
        {
            await PutAsync($"{ApiVersion}/{_customersUri}/{customerId}", request);
        }

        public async Task DeleteCustomerAsync(Guid customerId)
        {
            await DeleteAsync($"{ApiVersion}/{_customersUri}/{customerId}");
        }

        /// <summary>
        /// Credentials are a sub-resource of the customer, at
        /// "api/v2/Customers/{customerId}/Credentials".
        /// </summary>
        public async Task<CredentialsV1ApiDTO> GetCustomerCredentials(Guid customerId)
        {
            return await GetAsync<CredentialsV1ApiDTO>($"{ApiVersion}/{_customersUri}/{customerId}/Credentials");
        }

        private const string _deviceUri = "Devices";

        /// <summary>
        /// Unlike the other per-customer lists, the customer id goes in the path under
        /// "DevicesOfCustomer" rather than in a query string.
        /// </summary>
        public async Task<IList<DeviceV1ApiDTO>> GetDevicesOfCustomerAsync(Guid customerId)
        {
            return await GetAsync<IList<DeviceV1ApiDTO>>($"{ApiVersion}/{_deviceUri}/DevicesOfCustomer/{customerId}");
        }

        /// <summary>
        /// Returns a list selected by change date. The date is formatted by the inherited
        /// ToUrlFormat and becomes the last path segment, giving the same "Devices/{x}" shape that
        /// DeleteDeviceAsync uses with an id.
        /// </summary>
        public async Task<IList<DeviceV1ApiDTO>> GetDeviceAsync(DateTime lastChangeGreaterThan)
        {
            var dateText = ToUrlFormat(lastChangeGreaterThan);

            return await GetAsync<IList<DeviceV1ApiDTO>>($"{ApiVersion}/{_deviceUri}/{dateText}");
        }

        public async Task DeleteDeviceAsync(Guid deviceId)
        {
            await DeleteAsync($"{ApiVersion}/{_deviceUri}/{deviceId}");
        }

        /// <summary>
        /// Doctor routes are plain CRUD with no customer filter.
        /// </summary>
        private const string _doctorsUri = "Doctors";

        public async Task<IList<DoctorV1ApiDTO>> GetDoctorsAsync()
        {
            return await GetAsync<IList<DoctorV1ApiDTO>>($"{ApiVersion}/{_doctorsUri}");
        }

        public async Task<DoctorV1ApiDTO> GetDoctorAsync(Guid doctorId)
        {
            return await GetAsync<DoctorV1ApiDTO>($"{ApiVersion}/{_doctorsUri}/{doctorId}");
        }

        public async Task PostDoctorAsync(DoctorCreateV1ApiDTO request)
        {
            await PostAsync($"{ApiVersion}/{_doctorsUri}", request);
        }

        public async Task PutDoctorAsync(Guid doctorId, DoctorUpdateV1ApiDTO request)
        {
            await PutAsync($"{ApiVersion}/{_doctorsUri}/{doctorId}", request);
        }

        public async Task DeleteDoctorAsync(Guid doctorId)
        {
            await DeleteAsync($"{ApiVersion}/{_doctorsUri}/{doctorId}");
        }

        /// <summary>
        /// Document metadata and document file content use separate routes: metadata uses the id
        /// directly, while content goes under "File/{documentFileId}".
        /// </summary>
        private const string _documentsUri = "Documents";

        public async Task<IList<DocumentMetadataV1ApiDTO>> GetDocumentMetadatasOfCustomerAsync(Guid customerId)
        {
            return await GetAsync<IList<DocumentMetadataV1ApiDTO>>($"{ApiVersion}/{_documentsUri}?customerId={customerId}");
        }

        public async Task<DocumentMetadataV1ApiDTO> GetDocumentMetadataAsync(Guid documentId)
        {
            return await GetAsync<DocumentMetadataV1ApiDTO>($"{ApiVersion}/{_documentsUri}/{documentId}");
        }

        public async Task PostDocumentMetadataAsync(DocumentMetadataCreateV1ApiDTO request)
        {
            await PostAsync($"{ApiVersion}/{_documentsUri}", request);
        }

        public async Task PutDocumentMetadataAsync(Guid documentId, DocumentMetadataUpdateV1ApiDTO request)
        {
            await PutAsync($"{ApiVersion}/{_documentsUri}/{documentId}", request);
        }

        public async Task DeleteDocumentMetadataAsync(Guid documentId)
        {
            await DeleteAsync($"{ApiVersion}/{_documentsUri}/{documentId}");
        }

        /// <summary>
        /// Uploads the local file at filePath, together with fileDate, to the File sub-route.
        /// DownloadFileAsync uses the same route with GET.
        /// </summary>
        public async Task UploadFileAsync(Guid documentFileId, string filePath, DateTime fileDate)
        {
            await PostFileAsync($"{ApiVersion}/{_documentsUri}/File/{documentFileId}", filePath, fileDate);
        }

        public async Task<Stream> DownloadFileAsync(Guid documentFileId)
        {
            // Returns the response body as a Stream instead of deserializing it into a DTO.
            return await GetStreamAsync($"{ApiVersion}/{_documentsUri}/File/{documentFileId}");
        }

        /// <summary>
        /// Glasses routes follow the customer-query, id-path and Refresh pattern.
        /// </summary>
        private const string _glassesUri = "Glasses";

        public async Task<IList<GlassesV1ApiDTO>> GetGlassesOfCustomerAsync(Guid customerId)
        {
            return await GetAsync<IList<GlassesV1ApiDTO>>($"{ApiVersion}/{_glassesUri}?customerId={customerId}");
        }

        public async Task<GlassesV1ApiDTO> GetGlassesAsync(Guid glassesId)
        {
            return await GetAsync<GlassesV1ApiDTO>($"{ApiVersion}/{_glassesUri}/{glassesId}");
        }

        public async Task PostGlassesAsync(GlassesCreateV2ApiDTO request)
        {
            await PostAsync($"{ApiVersion}/{_glassesUri}", request);
        }

        public async Task PutGlassesAsync(Guid glassesId, GlassesUpdateV2ApiDTO request)
        {
            await PutAsync($"{ApiVersion}/{_glassesUri}/{glassesId}", request);
        }

        public async Task RefreshGlassesListAsync(GlassesListRefreshV2ApiDTO request)
        {
            await PostAsync($"{ApiVersion}/{_glassesUri}/Refresh", request);
        }

        public async Task DeleteGlassesAsync(Guid glassesId)
        {
            await DeleteAsync($"{ApiVersion}/{_glassesUri}/{glassesId}");
        }

        /// <summary>
        /// Hearing system routes follow the same pattern, but the Refresh call returns a bool.
        /// </summary>
        private const string _hearingSystemsUri = "HearingSystems";

        public async Task<IList<HearingSystemV1ApiDTO>> GetHearingSystemsOfCustomerAsync(Guid customerId)
        {
            return await GetAsync<IList<HearingSystemV1ApiDTO>>($"{ApiVersion}/{_hearingSystemsUri}?customerId={customerId}");
        }

        public async Task<HearingSystemV1ApiDTO> GetHearingSystemAsync(Guid hearingSystemId)
        {
            return await GetAsync<HearingSystemV1ApiDTO>($"{ApiVersion}/{_hearingSystemsUri}/{hearingSystemId}");
        }

        public async Task PostHearingSystemAsync(HearingSystemCreateV2ApiDTO request)
        {
            await PostAsync($"{ApiVersion}/{_hearingSystemsUri}", request);
        }

        public async Task PutHearingSystemAsync(Guid hearingSystemId, HearingSystemUpdateV2ApiDTO request)
        {
            await PutAsync($"{ApiVersion}/{_hearingSystemsUri}/{hearingSystemId}", request);
        }

        /// <summary>
        /// Returns true whenever the awaited post completes; no path returns false, so a caller
        /// learns of failure only through what PostAsync raises.
        /// </summary>
        public async Task<bool> RefreshHearingSystemsAsync(HearingSystemsRefreshV2ApiDTO request)
        {
            await PostAsync($"{ApiVersion}/{_hearingSystemsUri}/Refresh", request);

            return true;
        }

        public async Task DeleteHearingSystemAsync(Guid hearingSystemId)
        {
            await DeleteAsync($"{ApiVersion}/{_hearingSystemsUri}/{hearingSystemId}");
        }

        private const string _messagesUri = "Messages";

        /// <summary>
        /// recipient is required and the other filters are optional. A filter without a value is
        /// left out of the URL entirely rather than sent empty.
        /// </summary>
        public async Task<IList<MessageV1ApiDTO>> GetMessagesAsync(
            RecipientTypeV1ApiDTO recipient, bool? onlyUnread = null,
            Guid? branchId = null, Guid? customerId = null,
            DateTime? lastChangeGreaterThan = null,
            bool? includeDeletedFromBranch = null)
        {
            // recipient always opens the query with '?', so each optional filter below can be
            // appended with '&'. The enum is written by its member name, and the bool filters as
            // "True" or "False". Example: recipient R, onlyUnread true and customer c give
            // "api/v2/Messages?recipient=R&onlyUnread=True&customerId=c".
            var url = $"{ApiVersion}/{_messagesUri}?recipient={recipient}";

            if (onlyUnread.HasValue)
            {
                url += $"&onlyUnread={onlyUnread}";
            }

            if (branchId.HasValue)
            {
                url += $"&branchId={branchId}";
            }

            if (customerId.HasValue)
            {
                url += $"&customerId={customerId}";
            }

            if (lastChangeGreaterThan.HasValue)
            {
                // Uses the same ToUrlFormat as GetDeviceAsync, so both routes receive dates in one
                // format.
                var lastChange = ToUrlFormat(lastChangeGreaterThan.Value);

                url += "&lastChangeGreaterThan=" + lastChange;
            }

            if (includeDeletedFromBranch.HasValue)
            {
                url += $"&includeDeletedFromBranch={includeDeletedFromBranch}";
            }

            // The parameters are appended in a fixed order: onlyUnread, branchId, customerId,
            // lastChangeGreaterThan, includeDeletedFromBranch.
            return await GetAsync<IList<MessageV1ApiDTO>>(url);
        }

        public async Task PostMessageAsync(MessageCreateV1ApiDTO request)
        {
            await PostAsync($"{ApiVersion}/{_messagesUri}", request);
        }

        /// <summary>
        /// Both flags travel in the query string with an empty string body. Each call therefore
        /// sends isRead and isDeleted together, and the caller must pass the current value of the
        /// flag it does not mean to change.
        /// </summary>
        public async Task PutMessageAsync(Guid messageId, bool isRead, bool isDeleted)
        {
            await PutAsync($"{ApiVersion}/{_messagesUri}/{messageId}?isRead={isRead}&isDeleted={isDeleted}", "");
        }

        public async Task DeleteMessageAsync(Guid messageId)
        {
            await DeleteAsync($"{ApiVersion}/{_messagesUri}/{messageId}");
        }

        private const string _migrationUri = "Migrations";

        /// <summary>
        /// Posts a null body and returns the Guid read from the response. PostMigrationAsync takes
        /// a Guid under "StartMigration/{migrationId}".
        /// </summary>
        public async Task<Guid> StartMigrationAsync()
        {
            return await PostAsync<object, Guid>($"{ApiVersion}/{_migrationUri}", null);
        }

        public async Task PostMigrationAsync(Guid migrationId, MigrationDataV1ApiDTO request)
        {
            await PostAsync($"{ApiVersion}/{_migrationUri}/StartMigration/{migrationId}", request);
        }

        /// <summary>
        /// Queries state with POST rather than GET, carrying the licence id in a
        /// MigrationStateRequest body instead of in the URL.
        /// </summary>
        public async Task<MigrationStateV1ApiDTO> GetMigrationStateAsync(string licenceId)
        {
            return await PostAsync<MigrationStateRequest, MigrationStateV1ApiDTO>(
                $"{ApiVersion}/{_migrationUri}/GetState",
                new MigrationStateRequest { LicenceId = licenceId });
        }

        private const string _newslettersUri = "Newsletters";

        public async Task<IList<NewsletterV1ApiDTO>> GetNewslettersAsync()
        {
            return await GetAsync<IList<NewsletterV1ApiDTO>>($"{ApiVersion}/{_newslettersUri}");
        }

        public async Task<NewsletterV1ApiDTO> GetNewsletterAsync(Guid newsletterId)
        {
            return await GetAsync<NewsletterV1ApiDTO>($"{ApiVersion}/{_newslettersUri}/{newsletterId}");
        }

        public async Task PostNewsletterAsync(NewsletterCreateV1ApiDTO request)
        {
            await PostAsync($"{ApiVersion}/{_newslettersUri}", request);
        }

        public async Task PutNewsletterAsync(Guid newsletterId, NewsletterUpdateV1ApiDTO request)
        {
            await PutAsync($"{ApiVersion}/{_newslettersUri}/{newsletterId}", request);
        }

        /// <summary>
        /// sendNow and sendAtCancel carry no data, so they send an empty string body; sendAt sends
        /// the DateTime itself as the body.
        /// </summary>
        public async Task PutNewsletterSendNowAsync(Guid newsletterId)
        {
            await PutAsync($"{ApiVersion}/{_newslettersUri}/{newsletterId}/sendNow", "");
        }

        public async Task PutNewsletterSendAtAsync(Guid newsletterId, DateTime sendAt)
        {
            await PutAsync($"{ApiVersion}/{_newslettersUri}/{newsletterId}/sendAt", sendAt);
        }

        public async Task PutNewsletterSendAtCancelAsync(Guid newsletterId)
        {
            await PutAsync($"{ApiVersion}/{_newslettersUri}/{newsletterId}/sendAtCancel", "");
        }

        public async Task DeleteNewsletterAsync(Guid newsletterId)
        {
            await DeleteAsync($"{ApiVersion}/{_newslettersUri}/{newsletterId}");
        }

        /// <summary>
        /// Attachment files sit under the newsletter at "Attachmentfile/{attachmentFileId}",
        /// written with a lower-case f. GET returns a raw stream, and
        /// PostNewsletterAttachmentFileAsync uploads to the same route.
        /// </summary>
        public async Task<Stream> GetNewsletterAttachmentFileAsync(Guid newsletterId, Guid attachmentFileId)
        {
            return await GetStreamAsync($"{ApiVersion}/{_newslettersUri}/{newsletterId}/Attachmentfile/{attachmentFileId}");
        }

        public async Task PostNewsletterAttachmentFileAsync(Guid newsletterId, Guid attachmentFileId, string filePath, DateTime fileDate)
        {
            await PostFileAsync($"{ApiVersion}/{_newslettersUri}/{newsletterId}/Attachmentfile/{attachmentFileId}", filePath, fileDate);
        }

        /// <summary>
        /// Attachment metadata lives at "Attachments", separate from the file route above, and is
        /// replaced as a whole through PutNewsletterAttachmentsAsync.
        /// </summary>
        public async Task<IList<NewsletterAttachmentV1ApiDTO>> GetNewsletterAttachmentsAsync(Guid newsletterId)
        {
            return await GetAsync<IList<NewsletterAttachmentV1ApiDTO>>($"{ApiVersion}/{_newslettersUri}/{newsletterId}/Attachments");
        }

        public async Task PutNewsletterAttachmentsAsync(Guid newsletterId, NewsletterUpdateAttachmentsV1ApiDTO request)
        {
            await PutAsync($"{ApiVersion}/{_newslettersUri}/{newsletterId}/Attachments", request);
        }

        public async Task<NewsletterPlaceholdersV1ApiDTO> GetNewsletterPlaceholdersAsync(Guid newsletterId)
        {
            return await GetAsync<NewsletterPlaceholdersV1ApiDTO>($"{ApiVersion}/{_newslettersUri}/{newsletterId}/Placeholders");
        }

        /// <summary>
        /// Unlike most updates, this reads the response body as a string and returns it;
        /// PutNewsletterReceiversAsync does the same.
        /// </summary>
        public async Task<string> PutNewsletterPlaceholdersAsync(Guid newsletterId, NewsletterUpdatePlaceholdersV1ApiDTO request)
        {
            return await PutAsync<NewsletterUpdatePlaceholdersV1ApiDTO, string>($"{ApiVersion}/{_newslettersUri}/{newsletterId}/Placeholders", request);
        }

        public async Task<NewsletterReceiversV1ApiDTO> GetNewsletterReceiversAsync(Guid newsletterId)
        {
            return await GetAsync<NewsletterReceiversV1ApiDTO>($"{ApiVersion}/{_newslettersUri}/{newsletterId}/Receivers");
        }

        public async Task<NewsletterReceiversStateOfMessagesV1ApiDTO> GetNewsletterReceiverStateOfMessagesAsync(Guid newsletterId)
        {
            // Nested one level below Receivers:
            // "api/v2/Newsletters/{newsletterId}/Receivers/StateOfMessages".
            return await GetAsync<NewsletterReceiversStateOfMessagesV1ApiDTO>($"{ApiVersion}/{_newslettersUri}/{newsletterId}/Receivers/StateOfMessages");
        }

        public async Task<string> PutNewsletterReceiversAsync(Guid newsletterId, NewsletterUpdateReceiversV1ApiDTO request)
        {
            return await PutAsync<NewsletterUpdateReceiversV1ApiDTO, string>($"{ApiVersion}/{_newslettersUri}/{newsletterId}/Receivers", request);
        }

        public async Task<IList<NewsletterProtocolV1ApiDTO>> GetNewsletterLogsAsync(Guid newsletterId)
        {
            // The log list is read-only here; there is no matching post or put.
            return await GetAsync<IList<NewsletterProtocolV1ApiDTO>>($"{ApiVersion}/{_newslettersUri}/{newsletterId}/Logs");
        }

        /// <summary>
        /// Order routes follow the customer-query and id-path pattern but have no Refresh
        /// sub-route.
        /// </summary>
        private const string _ordersUri = "Orders";

        public async Task<IList<OrderV1ApiDTO>> GetOrdersOfCustomerAsync(Guid customerId)
        {
            return await GetAsync<IList<OrderV1ApiDTO>>($"{ApiVersion}/{_ordersUri}?customerId={customerId}");
        }

        public async Task<OrderV1ApiDTO> GetOrderAsync(Guid orderId)
        {
            return await GetAsync<OrderV1ApiDTO>($"{ApiVersion}/{_ordersUri}/{orderId}");
        }

        public async Task PostOrderAsync(OrderCreateV2ApiDTO request)
        {
            await PostAsync($"{ApiVersion}/{_ordersUri}", request);
        }

        public async Task PutOrderAsync(Guid orderId, OrderUpdateV2ApiDTO request)
        {
            await PutAsync($"{ApiVersion}/{_ordersUri}/{orderId}", request);
        }

        public async Task DeleteOrderAsync(Guid orderId)
        {
            await DeleteAsync($"{ApiVersion}/{_ordersUri}/{orderId}");
        }

        /// <summary>
        /// Registration routes carry no id: GET, POST and DELETE all target "api/v2/Registration".
        /// </summary>
        private const string _registrationUri = "Registration";

        public async Task<RegistrationV1ApiDTO> GetCurrentLicenceAsync()
        {
            return await GetAsync<RegistrationV1ApiDTO>($"{ApiVersion}/{_registrationUri}");
        }

        public async Task<RegistrationResponse> RegisterLicenceAsync(RegistrationRequest request)
        {
            // Unlike most creates, this returns the typed RegistrationResponse from the server.
            return await PostAsync<RegistrationRequest, RegistrationResponse>($"{ApiVersion}/{_registrationUri}", request);
        }

        public async Task RegisterMigrationLicenceAsync(MigrationRegistrationRequest request)
        {
            // Posts to the "Migration" sub-route with the single-type overload and does not return
            // the response.
            await PostAsync<MigrationRegistrationRequest>($"{ApiVersion}/{_registrationUri}/Migration", request);
        }

        public async Task DeleteCurrentLicenceAsync()
        {
            await DeleteAsync($"{ApiVersion}/{_registrationUri}");
        }

        private const string _serviceUri = "Services";

        public async Task<IList<ServiceV1ApiDTO>> GetServicesOfCustomerAsync(Guid customerId)
        {
            // Services use the customer query filter like appointments.
            return await GetAsync<IList<ServiceV1ApiDTO>>($"{ApiVersion}/{_serviceUri}?customerId={customerId}");
        }

        public async Task<ServiceV1ApiDTO> GetServiceAsync(Guid serviceId)
        {
            return await GetAsync<ServiceV1ApiDTO>($"{ApiVersion}/{_serviceUri}/{serviceId}");
        }

        public async Task PostServiceAsync(ServiceCreateV2ApiDTO request)
        {
            // As with PostAppointmentAsync, the response is read as object and discarded.
            await PostAsync<ServiceCreateV2ApiDTO, object>($"{ApiVersion}/{_serviceUri}", request);
        }

        public async Task PutServiceAsync(Guid serviceId, ServiceUpdateV2ApiDTO request)
        {
            await PutAsync($"{ApiVersion}/{_serviceUri}/{serviceId}", request);
        }

        public async Task RefreshServicesAsync(ServicesRefreshV2ApiDTO request)
        {
            // Posts the whole request to "api/v2/Services/Refresh".
            await PostAsync($"{ApiVersion}/{_serviceUri}/Refresh", request);
        }

        public async Task DeleteServiceAsync(Guid serviceId)
        {
            await DeleteAsync($"{ApiVersion}/{_serviceUri}/{serviceId}");
        }

        /// <summary>
        /// Settings are addressed by fixed names rather than ids. The same AccentColorsV1ApiDTO and
        /// CompanyLogoV1ApiDTO types serve for both reading and writing.
        /// </summary>
        private const string _settingsUri = "Settings";

        public async Task<AccentColorsV1ApiDTO> GetAccentColorsAsync()
        {
            return await GetAsync<AccentColorsV1ApiDTO>($"{ApiVersion}/{_settingsUri}/AccentColors");
        }

        public async Task<CompanyLogoV1ApiDTO> GetCompanyLogoAsync()
        {
            return await GetAsync<CompanyLogoV1ApiDTO>($"{ApiVersion}/{_settingsUri}/CompanyLogo");
        }

        /// <summary>
        /// Replaces the accent colors with the DTO as sent; the same route serves
        /// GetAccentColorsAsync.
        /// </summary>
        public async Task PutAccentColorsAsync(AccentColorsV1ApiDTO request)
        {
            await PutAsync($"{ApiVersion}/{_settingsUri}/AccentColors", request);
        }

        public async Task PutCompanyLogoAsync(CompanyLogoV1ApiDTO request)
        {
            await PutAsync($"{ApiVersion}/{_settingsUri}/CompanyLogo", request);
        }

        public async Task DeleteCompanyLogoAsync()
        {
            // Deleting the logo uses the same route as reading and replacing it.
            await DeleteAsync($"{ApiVersion}/{_settingsUri}/CompanyLogo");
        }
    }
}
