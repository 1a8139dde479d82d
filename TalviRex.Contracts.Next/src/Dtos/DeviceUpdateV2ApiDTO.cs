namespace TalviRex.Contracts.Next.Dtos
{
    /// <summary>
    /// Defines the <see cref="DeviceUpdateV2ApiDTO" />
    /// </summary>
    public class DeviceUpdateV2ApiDTO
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

        /// <summary>
        /// Gets or sets the AppEditionName
        /// </summary>
        public string AppEditionName { get; set; }

        /// <summary>
        /// Gets or sets the AppVersion
        /// </summary>
        public string AppVersion { get; set; }

        #endregion
    }
}
