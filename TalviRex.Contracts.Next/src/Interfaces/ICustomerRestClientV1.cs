using TalviRex.Contracts.Next.Dtos;
using TalviRex.Contracts.Next.Dtos.SubDtos;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalviRex.Contracts.Next.Interfaces
{
    /// <summary>
    /// Interface for rest client
    /// </summary>
    public interface ICustomerRestClientV1
    {
        /// <summary>
        /// Pings the api to prove that it runs.
        /// </summary>
        /// <returns></returns>
        Task PingAsync();

        /// <summary>
        /// Logins the customer to get the api token
        /// </summary>
        /// <param name="customerId">Id of customer</param>
        /// <param name="deviceId">Id of device</param>
        /// <param name="registratonToken">Notification registration token to use on server</param>
        /// <returns>Api token</returns>
        Task<string> LoginCustomerAsync(Guid customerId, Guid deviceId, string registratonToken);

        /// <summary>
        /// Uploads the given device
        /// </summary>
        /// <param name="deviceCreateV1ApiDTO">The device given from user.</param>
        /// <returns>The id of the device to store in the local database</returns>
        Task<Guid> PostDeviceAsync(DeviceCreateV1ApiDTO deviceCreateV1ApiDTO);

        /// <summary>
        /// Synchronizes the customer data, device data and user data.
        /// </summary>
        /// <param name="request">Request to execute</param>
        /// <returns>Response with new data from server to app</returns>
        Task<SynchronizeCustomerDeviceResponseV1ApiDTO> SynchronizeCustomerDeviceAsync(SynchronizeCustomerDeviceRequestV1ApiDTO request);

        /// <summary>
        /// Gets the migration progress by the given branch.
        /// </summary>
        /// <param name="branchId">Branch to get state</param>
        /// <returns>Migration satate</returns>
        Task<MigrationStateV1ApiDTO> GetMigrationStateAsync(Guid branchId);

        /// <summary>
        /// Putting metadata for given Messages
        /// </summary>
        /// <param name="messageMetadataDtos">all messageMetadataDtos</param>
        Task PutMessageMetadatasAsync(IList<MessageUpdateCustomerMetadataV1ApiDTO> messageMetadataDtos);
    }
}
