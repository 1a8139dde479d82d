using TalviRex.Contracts.Next.Dtos;
using TalviRex.Contracts.Next.Dtos.SubDtos;
using TalviRex.Contracts.Next.Interfaces;
using TalviRex.Contracts.Next.Response;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;

namespace TalviRex.Contracts.Next.REST.V1
{
    /// <summary>
    /// Client for the customer-facing endpoints. The customer id, device id and registration token
    /// are kept per instance.
    /// </summary>
    public sealed class CustomerRestClientV1 : RestClientBase, ICustomerRestClientV1
    {
        #region members
        private Guid _customerId;
        private Guid _deviceId;
        /// <summary>
        /// Instance field: a login on this instance sets the token that a later DoLoginAsync on this
        /// instance sends.
        /// </summary>
        private string _registrationToken;
        #endregion members

        #region constructors
        public CustomerRestClientV1(ILogger<CustomerRestClientV1> logger,
                                    IHttpClientFactory httpClientFactory)
                                    : base(BaseUrl, logger, httpClientFactory)
        {
        }
        #endregion constructors

        #region public methods

        /// <summary>
        /// Logins Customer via the provided customerId, deviceId and token. The received bearer token is stored
        /// semi-permanently and automatically transfered with every request until it is invalidated, a new login attempt is
        /// initiated or anonymous logout is requested.
        /// </summary>
        /// <param name="customerId">Customer's id</param>
        /// <param name="deviceId">Current device's id</param>
        /// <param name="registratonToken">Registration token string</param>
        /// <returns>Bearer token string</returns>
        public async Task<string> LoginCustomerAsync(Guid customerId, Guid deviceId, string registratonToken)
        {
            // An existing authenticated session is kept for the same ids and token; other ids or
            // another token log in again and replace it.
            if (!IsAuthenticated() || customerId != _customerId || deviceId != _deviceId || registratonToken != _registrationToken)
            {
                // The credentials are stored before the call because DoLoginAsync reads them from
                // fields, not from parameters.
                _customerId = customerId;
                _deviceId = deviceId;
                _registrationToken = registratonToken;
                await DoLoginAsync();
            }
            // The result is whatever _bearerToken holds after the branch, including a token from
            // an earlier login with the same credentials.
            return _bearerToken;
        }


        /// <summary>
        /// This controller is useful for up/down checks. If the webapi is running it returns nothing.
        /// </summary>
        public async Task PingAsync()
        {
            // The empty string is the request body. Ping needs no bearer token, so it works before
            // login.
            await PostWithoutAuthenticationAsync<string>(ApiVersion + "/Ping", "");
        }

        /// <summary>
        /// Use this method to notify the Cloud if a new device got active.
        ///
        /// Creates new device with the given id.  The device is into the state inactive.
        /// Other Methods of this api are available if the device is activated.
        /// </summary>
        /// <returns>Id of device</returns>
        public async Task<Guid> PostDeviceAsync(DeviceCreateV1ApiDTO request)
        {
            // The Guid the server returns is the id of the created device.
            return await PostAsync<DeviceCreateV1ApiDTO, Guid>(ApiVersion + "/Devices", request);

        }

        /// <summary>
        /// Check if the request device Id is assigned to the Customer.
        /// If not or if the last sync has happened more than 90 days ago, then the device will be assigned to the provided Customer.
        /// If so then the if the customer created / updated / deleted objects while the device was down then theses data changes will be returned.
        /// </summary>
        public async Task<SynchronizeCustomerDeviceResponseV1ApiDTO> SynchronizeCustomerDeviceAsync(SynchronizeCustomerDeviceRequestV1ApiDTO request)
        {
            return await PostAsync<SynchronizeCustomerDeviceRequestV1ApiDTO, SynchronizeCustomerDeviceResponseV1ApiDTO>(ApiVersion + "/Devices/SynchronizeCustomerDevice", request);

        }

        /// <summary>
        /// Use this to retrieve the current migration state of the branch.
        /// </summary>
        /// <returns>Migration state of the branch.</returns>
        public async Task<MigrationStateV1ApiDTO> GetMigrationStateAsync(Guid branchId)
        {
            // Only BranchId is set. LicenceId is left null in the request body.
            return await PostAsync<Request.MigrationStateRequest, MigrationStateV1ApiDTO>(ApiVersion + "/Migrations/GetState", new Request.MigrationStateRequest { BranchId = branchId });
        }


        /// <summary>
        /// Updates the Customer related Message Metadatas.
        /// </summary>
        public async Task PutMessageMetadatasAsync(IList<MessageUpdateCustomerMetadataV1ApiDTO> messageMetadataDtos)
        {

            // The whole list goes in one PUT, so all metadata entries share one request.
            await PutAsync<IList<MessageUpdateCustomerMetadataV1ApiDTO>>(ApiVersion + "/Messages/UpdateCustomerMetadatas", messageMetadataDtos);
        }


        #endregion

        #region  private / protected methods

        /// <summary>
        /// Called by the base class when it needs a login. It sends the stored customer id, device
        /// id and the stored registration token without a bearer header.
        /// </summary>
        protected override async Task DoLoginAsync()
        {
            var bearerToken = await PostWithoutAuthenticationAsync<CustomerLoginDTO, string>(ApiVersion + "/Authentication/LoginCustomer", new CustomerLoginDTO
            {
                CustomerId = _customerId,
                DeviceId = _deviceId,
                Token = _registrationToken
            });
            // The new bearer token replaces the old one, which ends the old session for this
            // instance.
            this._bearerToken = bearerToken;
        }

        /// <summary>
        /// Prefix for every relative route in this client, e.g. "api/v1/Devices".
        /// </summary>
        protected override string ApiVersion => "api/v1";

        #endregion
    }
}
