using System;
using TalviRex.Contracts.Next.Interfaces;

namespace TalviRex.Contracts.Next.Dtos
{
    /// <summary>
    /// Glasses as returned. This type does not derive from GlassesBaseV1ApiDTO, so the fields are
    /// repeated by hand and CustomerId is added. A field added to the base class must also be added
    /// here. Only the sphere values are non-nullable, so 0 may mean an unset sphere.
    /// </summary>
    public class GlassesV1ApiDTO : IObjectWithId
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
        /// Gets or sets the BoughtAt
        /// </summary>
        public DateTime BoughtAt { get; set; }

        /// <summary>
        /// Gets or sets the OrderNumber
        /// </summary>
        public string OrderNumber { get; set; }

        /// <summary>
        /// Gets or sets the Seller
        /// </summary>
        public string Seller { get; set; }

        /// <summary>
        /// Gets or sets the FrameDescription
        /// </summary>
        public string FrameDescription { get; set; }

        /// <summary>
        /// Gets or sets the GlassesDescription
        /// </summary>
        public string GlassesDescription { get; set; }

        /// <summary>
        /// Gets or sets the TrafficSuitability
        /// </summary>
        public string TrafficSuitability { get; set; }

        /// <summary>
        /// Gets or sets the LensRightName
        /// </summary>
        public string LensRightName { get; set; }

        /// <summary>
        /// Gets or sets the LensLeftName
        /// </summary>
        public string LensLeftName { get; set; }

        /// <summary>
        /// Gets or sets the LensRightType
        /// </summary>
        public string LensRightType { get; set; }

        /// <summary>
        /// Gets or sets the LensLeftType
        /// </summary>
        public string LensLeftType { get; set; }

        /// <summary>
        /// Gets or sets the LensRightManufacturer
        /// </summary>
        public string LensRightManufacturer { get; set; }

        /// <summary>
        /// Gets or sets the LensLeftManufacturer
        /// </summary>
        public string LensLeftManufacturer { get; set; }

        /// <summary>
        /// Gets or sets the LensRightOptions
        /// </summary>
        public string LensRightOptions { get; set; }

        /// <summary>
        /// Gets or sets the LensLeftOptions
        /// </summary>
        public string LensLeftOptions { get; set; }

        /// <summary>
        /// Gets or sets the RefRightSph
        /// </summary>
        public double RefRightSph { get; set; }

        /// <summary>
        /// Gets or sets the RefLeftSph
        /// </summary>
        public double RefLeftSph { get; set; }

        /// <summary>
        /// Gets or sets the RefRightCyl
        /// </summary>
        public double? RefRightCyl { get; set; }

        /// <summary>
        /// Gets or sets the RefLeftCyl
        /// </summary>
        public double? RefLeftCyl { get; set; }

        /// <summary>
        /// Gets or sets the RefRightAxis
        /// </summary>
        public int? RefRightAxis { get; set; }

        /// <summary>
        /// Gets or sets the RefLeftAxis
        /// </summary>
        public int? RefLeftAxis { get; set; }

        /// <summary>
        /// Gets or sets the RefRightAdd
        /// </summary>
        public double? RefRightAdd { get; set; }

        /// <summary>
        /// Gets or sets the RefLeftAdd
        /// </summary>
        public double? RefLeftAdd { get; set; }

        /// <summary>
        /// Gets or sets the RefRightPr
        /// </summary>
        public double? RefRightPr { get; set; }

        /// <summary>
        /// Gets or sets the RefLeftPr
        /// </summary>
        public double? RefLeftPr { get; set; }

        /// <summary>
        /// Gets or sets the RefRightPrBa
        /// </summary>
        public int? RefRightPrBa { get; set; }

        /// <summary>
        /// Gets or sets the RefLeftPrBa
        /// </summary>
        public int? RefLeftPrBa { get; set; }

        /// <summary>
        /// Gets or sets the RefRightMonocularCentrationDistance
        /// </summary>
        public double? RefRightMonocularCentrationDistance { get; set; }

        /// <summary>
        /// Gets or sets the RefLeftMonocularCentrationDistance
        /// </summary>
        public double? RefLeftMonocularCentrationDistance { get; set; }

        /// <summary>
        /// Gets or sets the RefRightHeight
        /// </summary>
        public double? RefRightHeight { get; set; }

        /// <summary>
        /// Gets or sets the RefLeftHeight
        /// </summary>
        public double? RefLeftHeight { get; set; }

        /// <summary>
        /// Gets or sets the RefRightPantoscopicAngle
        /// </summary>
        public double? RefRightPantoscopicAngle { get; set; }

        /// <summary>
        /// Gets or sets the RefLeftPantoscopicAngle
        /// </summary>
        public double? RefLeftPantoscopicAngle { get; set; }

        /// <summary>
        /// Gets or sets the RefBackVertexDistance
        /// </summary>
        public double? RefBackVertexDistance { get; set; }

        /// <summary>
        /// Gets or sets the RefFrameBowAngle
        /// </summary>
        public double? RefFrameBowAngle { get; set; }

        #endregion
    }
}
