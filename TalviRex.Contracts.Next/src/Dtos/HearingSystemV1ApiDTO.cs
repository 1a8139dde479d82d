using System;
using TalviRex.Contracts.Next.Dtos.SubDtos;
using TalviRex.Contracts.Next.Interfaces;

namespace TalviRex.Contracts.Next.Dtos
{
    /// <summary>
    /// Hearing system as returned. This type does not derive from the base class, so its fields are
    /// repeated by hand and CustomerId is added. It must be kept in step with
    /// HearingSystemBaseV1ApiDTO. Dates carry no UTC check.
    /// </summary>
    public class HearingSystemV1ApiDTO : IObjectWithId
    {
        #region Members

        /// <summary>
        /// Gets or sets the Id
        /// </summary>
        public Guid Id { get; set; }

        /// <summary>
        /// Gets or sets the CustomerId
        /// </summary>
        public Guid CustomerId { get; set; }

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
