using TalviRex.Contracts.Next.Validation;
using System;

namespace TalviRex.Contracts.Next.Dtos
{
    /// <summary>
    /// Request to pause notification for device version 1
    /// </summary>
    public class PauseNotificationDeviceRequestV1ApiDTO
    {
        /// <summary>
        /// Device identifier
        /// </summary>
        public Guid DeviceId { get; set; }

        /// <summary>
        /// Pause notification till
        /// </summary>
        [IsUtcDateTime]
        public DateTime PauseNotificationTill { get; set; }
    }
}
