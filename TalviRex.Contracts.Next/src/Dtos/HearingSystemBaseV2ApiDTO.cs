using System;
using TalviRex.Contracts.Next.Dtos.SubDtos;
using TalviRex.Contracts.Next.Interfaces;
using TalviRex.Contracts.Next.Validation;

namespace TalviRex.Contracts.Next.Dtos
{
    /// <summary>
    /// Same fields as the v1 base, but both BoughtAt and GuaranteeUntil must pass IsUtcDateTime
    /// when set. Side keeps the v1 enum type. Fields added here should match the v1 base and
    /// HearingSystemV1ApiDTO.
    /// </summary>
    public abstract class HearingSystemBaseV2ApiDTO : IObjectWithId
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
        [IsUtcDateTime]
        public DateTime BoughtAt { get; set; }

        /// <summary>
        /// Gets or sets the GuaranteeUntil
        /// </summary>
        [IsUtcDateTime]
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
