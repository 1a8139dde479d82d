using System;
using System.Collections.Generic;

namespace TalviRex.Contracts.Next.Dtos
{
    /// <summary>
    /// Synchronize customer device request version 1
    /// </summary>
    public class SynchronizeCustomerDeviceRequestV1ApiDTO
    {
        /// <summary>
        /// Last sync from server to app
        /// </summary>
        public DateTime DeviceLastSyncFromServer { get; set; }

        /// <summary>
        /// Device identifier not customer identifier
        /// </summary>
        public Guid DeviceId { get; set; }

        /// <summary>
        /// Device changes
        /// </summary>
        public DeviceUpdateV1ApiDTO DeviceChanges { get; set; }

        /// <summary>
        /// Customer message changes
        /// </summary>
        public List<MessageCreateV1ApiDTO> CustomerMessageChanges { get; set; }

        /// <summary>
        /// Customer metadata changes
        /// </summary>
        public List<MessageUpdateCustomerMetadataV1ApiDTO> CustomerMetadataChanges { get; set; }
    }
}
