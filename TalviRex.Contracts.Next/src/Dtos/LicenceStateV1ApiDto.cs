using System;

namespace TalviRex.Contracts.Next.Dtos
{
    /// <summary>
    /// Defines the <see cref="LicenceStateV1ApiDTO" />
    /// </summary>
    public class LicenceStateV1ApiDTO
    {
        #region Methods

        /// <summary>
        /// Gets or sets the IsActive
        /// </summary>
        public bool IsActive { get; set; }

        /// <summary>
        /// Gets or sets the IsEmergencyLicence
        /// </summary>
        public bool IsEmergencyLicence { get; set; }

        /// <summary>
        /// Gets or sets the EmergencyLicenceExpiryDate
        /// </summary>
        public DateTime? EmergencyLicenceExpiryDate { get; set; }

        /// <summary>
        /// Gets or sets the Message
        /// </summary>
        public string Message { get; set; }

        #endregion
    }
}
