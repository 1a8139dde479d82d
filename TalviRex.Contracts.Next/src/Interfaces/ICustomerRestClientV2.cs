using TalviRex.Contracts.Next.Dtos;
using TalviRex.Contracts.Next.Dtos.SubDtos;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

namespace TalviRex.Contracts.Next.Interfaces
{
    /// <summary>
    /// Interface for rest client
    /// </summary>
    public interface ICustomerRestClientV2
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
        Task<SynchronizeCustomerDeviceResponseV2ApiDTO> SynchronizeCustomerDeviceV2Async(SynchronizeCustomerDeviceRequestV3ApiDTO request);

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
        Task PutMessageMetadataAsync(IList<MessageUpdateCustomerMetadataV2ApiDTO> messageMetadataDtos);

        /// <summary>
        /// Pauses the notification for device
        /// </summary>
        /// <param name="request">Pause notifications request</param>
        Task PauseNotification(PauseNotificationDeviceRequestV1ApiDTO request);

        /// <summary>
        /// Downloads specified file.
        /// </summary>
        /// <param name="documentId">Id of Document</param>
        /// <returns>Stream to download</returns>
        Task<Stream> DownloadFileAsync(Guid documentId);

        /// <summary>
        /// Downloads newsletter attachment.
        /// </summary>
        /// <param name="newsletterId">Id of Newsletter</param>
        /// <param name="attachmentId">Id of attachment</param>
        /// <returns>Stream to download</returns>
        Task<Stream> GetNewsletterAttachmentFileAsync(Guid newsletterId, Guid attachmentId);

        /// <summary>
        /// Activates the notifications for device
        /// </summary>
        /// <param name="deviceId">Id of device whos pause notification should be deactivated</param>
        Task ActivateNotification(Guid deviceId);
    }
}
