namespace TalviRex.Contracts.Next.Dtos
{
    /// <summary>
    /// Defines the <see cref="DeviceUpdateV1ApiDTO" />
    /// </summary>
    public class DeviceUpdateV1ApiDTO
    {
        #region Methods

        /// <summary>
        /// Gets or sets the Name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the OSVersion
        /// </summary>
        public string OSVersion { get; set; }

        /// <summary>
        /// Gets or sets the NotificationToken
        /// </summary>
        public string NotificationToken { get; set; }

        /// <summary>
        /// Gets or sets the Pin
        /// </summary>
        public string Pin { get; set; }

        #endregion
    }
}
