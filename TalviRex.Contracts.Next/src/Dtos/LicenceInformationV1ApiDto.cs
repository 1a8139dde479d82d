using System.Collections.Generic;

namespace TalviRex.Contracts.Next.Dtos
{
    /// <summary>
    /// Defines the <see cref="LicenceInformationV1ApiDTO" />
    /// </summary>
    public class LicenceInformationV1ApiDTO
    {
        #region Methods

        /// <summary>
        /// Gets or sets the ClientId
        /// </summary>
        public string ClientId { get; set; }

        /// <summary>
        /// Gets or sets the ClientName
        /// </summary>
        public string ClientName { get; set; }

        /// <summary>
        /// Gets or sets the NumberOfBranches
        /// </summary>
        public int NumberOfBranches { get; set; }

        /// <summary>
        /// Gets or sets the EditionId
        /// </summary>
        public string EditionId { get; set; }

        /// <summary>
        /// Gets or sets the EditionName
        /// </summary>
        public string EditionName { get; set; }

        /// <summary>
        /// Gets or sets the AvailableFeatures
        /// </summary>
        public List<int> AvailableFeatures { get; set; }

        /// <summary>
        /// Gets or sets the Distribution
        /// </summary>
        public string Distribution { get; set; }

        /// <summary>
        /// Gets or sets the GoogleAppStore
        /// </summary>
        public string GoogleAppStore { get; set; }

        /// <summary>
        /// Gets or sets the AppleAppStore
        /// </summary>
        public string AppleAppStore { get; set; }

        #endregion
    }
}
