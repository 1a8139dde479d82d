using System;
using TalviRex.Contracts.Next.Dtos.SubDtos;
using TalviRex.Contracts.Next.Interfaces;

namespace TalviRex.Contracts.Next.Dtos
{
    /// <summary>
    /// Defines the <see cref="DeviceCreateV1ApiDTO" />
    /// </summary>
    public class DeviceCreateV1ApiDTO : IObjectWithId
    {
        #region Methods

        /// <summary>
        /// Gets or sets the Id
        /// </summary>
        public Guid Id { get; set; }

        /// <summary>
        /// Gets or sets the RegistrationToken
        /// </summary>
        public string RegistrationToken { get; set; }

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

        /// <summary>
        /// Gets or sets the NotificationToken
        /// </summary>
        public string NotificationToken { get; set; }

        #endregion
    }
}
