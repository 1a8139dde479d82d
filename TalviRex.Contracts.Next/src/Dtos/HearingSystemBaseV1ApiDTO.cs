using System;
using TalviRex.Contracts.Next.Dtos.SubDtos;
using TalviRex.Contracts.Next.Interfaces;

namespace TalviRex.Contracts.Next.Dtos
{
    /// <summary>
    /// Shared hearing-system data for v1 create, update and refresh. GuaranteeUntil is optional,
    /// and null means no end date was given. Neither date is checked for UTC here, unlike
    /// HearingSystemBaseV2ApiDTO. Side uses the v1 enum, which v2 keeps.
    /// </summary>
    public abstract class HearingSystemBaseV1ApiDTO : IObjectWithId
    {
        #region Members

        /// <summary>
        /// Gets or sets the Id
        /// </summary>
        public Guid Id { get; set; }

        /// <summary>
        /// Gets or sets the ProductNumber
        /// </summary>
        public string ProductNumber { get; set; }

        /// <summary>
        /// Gets or sets the Name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the SerialNumber
        /// </summary>
        public string SerialNumber { get; set; }

        /// <summary>
        /// Gets or sets the BoughtAt
        /// </summary>
        public DateTime BoughtAt { get; set; }

        /// <summary>
        /// Gets or sets the GuaranteeUntil
        /// </summary>
        public DateTime? GuaranteeUntil { get; set; }

        /// <summary>
        /// Gets or sets the BatteryType
        /// </summary>
        public string BatteryType { get; set; }

        /// <summary>
        /// Gets or sets the Manufacturer
        /// </summary>
        public string Manufacturer { get; set; }

        /// <summary>
        /// Gets or sets the Side
        /// </summary>
        public ProductSideV1ApiDTO Side { get; set; }

        #endregion
    }
}
