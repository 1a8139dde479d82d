using System;
using TalviRex.Contracts.Next.Dtos.SubDtos;

namespace TalviRex.Contracts.Next.Dtos
{
    /// <summary>
    /// Defines the <see cref="DeviceV1ApiDTO" />
    /// </summary>
    public class DeviceV1ApiDTO
    {
        #region Methods

        /// <summary>
        /// Gets or sets the Id
        /// </summary>
        public Guid Id { get; set; }

        /// <summary>
        /// Gets or sets the CustomerId
        /// </summary>
        public Guid CustomerId { get; set; }

        /// <summary>
        /// Gets or sets the RegistrationAt
        /// </summary>
        public DateTime RegistrationAt { get; set; }

        /// <summary>
        /// Gets or sets the LastAccessAt
        /// </summary>
        public DateTime LastAccessAt { get; set; }

        /// <summary>
        /// Gets or sets the Name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the Manufacturer
        /// </summary>
        public string Manufacturer { get; set; }

        /// <summary>
        /// Gets or sets the Model
        /// </summary>
        public string Model { get; set; }

        /// <summary>
        /// Gets or sets the OSVersion
        /// </summary>
        public string OSVersion { get; set; }

        /// <summary>
        /// Gets or sets the Platform
        /// </summary>
        public DevicePlateformV1ApiDTO Platform { get; set; }

        /// <summary>
        /// Gets or sets the Idiom
        /// </summary>
        public DeviceIdiomV1ApiDTO Idiom { get; set; }

        /// <summary>
        /// Gets or sets the Type
        /// </summary>
        public DeviceTypeV1ApiDTO Type { get; set; }

        #endregion
    }
}
