/*
 * Logs a customer in to a v2 REST API and wraps each customer, device, message, document and
 * newsletter endpoint as one call to the base class's post, put or stream helpers.
 * LoginCustomerAsync stores the customer id, device id and registration token in instance fields,
 * and DoLoginAsync reads those fields to build its request body. The string returned by that
 * request becomes the bearer token. Login state therefore belongs to each instance. Every path is
 * ApiVersion followed by a resource segment, and Ping and login are the only calls that use the
 * unauthenticated post.
 */
using TalviRex.Contracts.Next.Dtos;
using TalviRex.Contracts.Next.Dtos.SubDtos;
using TalviRex.Contracts.Next.Interfaces;
using TalviRex.Contracts.Next.Request;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace TalviRex.Contracts.Next.REST.V2
{
    public sealed class CustomerRestClientV2 : RestClientBase, ICustomerRestClientV2
    {
        /// <summary>
        /// Kept with _deviceId so a later login request can be compared against the credentials of
        /// the current session.
        /// </summary>
        private Guid _customerId;
        private Guid _deviceId;
        /// <summary>
        /// Instance field: a login on this instance sets the token that a later DoLoginAsync on this
        /// instance sends.
        /// </summary>
        private string _registrationToken;
        /// <summary>
        /// Prefix of every path built here, so Ping becomes "api/v2/Ping".
        /// </summary>
        protected override string ApiVersion => "api/v2";
        private const string _deviceUri = "Devices";
        private const string _documentsUri = "Documents";
        private const string _newslettersUri = "Newsletters";
        public CustomerRestClientV2
        (
            ILogger<CustomerRestClientV2> logger,
            IHttpClientFactory httpClientFactory
        ) : base
        (
            BaseUrl,
            logger,
            httpClientFactory
        ) { }
        /// <summary>
        /// Returns the bearer token held after the call. When the instance is already authenticated
        /// with the same three values, it returns the existing token without sending a request.
        /// </summary>
        public async Task<string> LoginCustomerAsync(Guid customerId, Guid deviceId, string registratonToken)
        {
            // Ids and token are stored when not authenticated or when they differ from the session's,
            // so a later call with a different customer logs in again and replaces the bearer token.
            if (!this.IsAuthenticated() || customerId != _customerId || deviceId != _deviceId || registratonToken != _registrationToken)
            {
                // All three fields must be set before DoLoginAsync runs, because it reads them
                // rather than taking parameters.
                _customerId = customerId;
                _deviceId = deviceId;
                _registrationToken = registratonToken;
                await this.DoLoginAsync();
            }

            return _bearerToken;
        }
        public async Task PingAsync()
        {
            // Posts an empty string to api/v2/Ping without authentication and discards the result.
            await this.PostWithoutAuthenticationAsync<string>($"{ApiVersion}/Ping", "");
        }
        public async Task<Guid> PostDeviceAsync(DeviceCreateV1ApiDTO request)
        {
            return await this.PostAsync<DeviceCreateV1ApiDTO, Guid>($"{ApiVersion}/{_deviceUri}", request);
        }

        public async Task<SynchronizeCustomerDeviceResponseV1ApiDTO> SynchronizeCustomerDeviceAsync(SynchronizeCustomerDeviceRequestV2ApiDTO request)
        {
            return await this.PostAsync<SynchronizeCustomerDeviceRequestV2ApiDTO, SynchronizeCustomerDeviceResponseV1ApiDTO>($"{ApiVersion}/{_deviceUri}/SynchronizeCustomerDevice", request);
        }
        public async Task<SynchronizeCustomerDeviceResponseV2ApiDTO> SynchronizeCustomerDeviceV2Async(SynchronizeCustomerDeviceRequestV3ApiDTO request)
        {
            return await this.PostAsync<SynchronizeCustomerDeviceRequestV3ApiDTO, SynchronizeCustomerDeviceResponseV2ApiDTO>($"{ApiVersion}/{_deviceUri}/SynchronizeCustomerDeviceV2", request);
        }

        public async Task<MigrationStateV1ApiDTO> GetMigrationStateAsync(Guid branchId)
        {
            // Wraps the branch id in a MigrationStateRequest body and sends it with POST, even
            // though the call only reads state.
            return await PostAsync<MigrationStateRequest, MigrationStateV1ApiDTO>($"{ApiVersion}/Migrations/GetState", new MigrationStateRequest { BranchId = branchId });
        }
        public async Task PutMessageMetadataAsync(IList<MessageUpdateCustomerMetadataV2ApiDTO> messageMetadataDtos)
        {
            await this.PutAsync<IList<MessageUpdateCustomerMetadataV2ApiDTO>>($"{ApiVersion}/Messages/UpdateCustomerMetadatas", messageMetadataDtos);
        }
        public async Task PauseNotification(PauseNotificationDeviceRequestV1ApiDTO request)
        {
            await PutAsync($"{ApiVersion}/{_deviceUri}/PauseNotification", request);
        }
        public async Task ActivateNotification(Guid deviceId)
        {
            // The device id travels in the path, as in api/v2/Devices/ActivateNotification/{id},
            // so the body is just an empty string.
            await PutAsync($"{ApiVersion}/{_deviceUri}/ActivateNotification/{deviceId}", String.Empty);
        }
        public async Task<Stream> DownloadFileAsync(Guid documentFileId)
        {
            return await base.GetStreamAsync($"{ApiVersion}/{_documentsUri}/File/{documentFileId}");
        }
        public async Task<Stream> GetNewsletterAttachmentFileAsync(Guid newsletterId, Guid attachmentId)
        {
            // Both ids go into the path, giving
            // api/v2/Newsletters/{newsletterId}/Attachmentfile/{attachmentId}.
            return await base.GetStreamAsync($"{ApiVersion}/{_newslettersUri}/{newsletterId}/Attachmentfile/{attachmentId}");
        }
        /// <summary>
        /// Posts the stored ids and token to api/v2/Authentication/LoginCustomer without
        /// authentication, because no token exists yet at this point.
        /// </summary>
        protected override async Task DoLoginAsync()
        {
            var response = await this.PostWithoutAuthenticationAsync<CustomerLoginDTO, string>(
                $"{ApiVersion}/Authentication/LoginCustomer",
                new CustomerLoginDTO
                {
                    CustomerId = _customerId,
                    DeviceId = _deviceId,
                    Token = _registrationToken
                });
            // Overwrites any earlier token, so logging in as a different customer replaces the
            // previous session on this instance.
            _bearerToken = response;
        }
    }
}
