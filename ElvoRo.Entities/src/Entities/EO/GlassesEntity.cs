/*
 * Holds one glasses purchase for a customer as a flat record with no logic. It has product
 * details, including separate frame and glasses descriptions and a traffic-suitability text, then
 * lens data and refraction values for each eye as Right/Left property pairs. RefBackVertexDistance
 * and RefFrameBowAngle are the only refraction values with a single property for both eyes.
 * GlassesListEntity gathers these records in its EntityList.
 */
using System;
using Common.Interfaces;
using ElvoRo.Entities.Interfaces;

namespace ElvoRo.Entities.EO
{
    public class GlassesEntity : IEntityBase, IHaveCustomerId 
    {
        public Guid Id { get; set; }

        public Guid CustomerId { get; set; }

        #region Product *******************************
        /// <summary>
        /// An unset purchase date reads as DateTime.MinValue, not null.
        /// </summary>
        public DateTime BoughtAt { get; set; } = DateTime.MinValue;

        public string OrderNumber { get; set; }

        public string Seller { get; set; }

        public string FrameDescription { get; set; }

        public string GlassesDescription { get; set; }

        public string TrafficSuitability { get; set; } = null;
        #endregion

        #region Lens **********************************
        public string LensRightName { get; set; }
        public string LensLeftName { get; set; }

        public string LensRightType { get; set; }
        public string LensLeftType { get; set; }

        public string LensRightManufacturer { get; set; }
        public string LensLeftManufacturer { get; set; }

        public string LensRightOptions { get; set; }
        public string LensLeftOptions { get; set; }
        #endregion

        #region Refraction ****************************
        /// <summary>
        /// Sph is the only refraction value that is not nullable, and it defaults to 0.0. Every
        /// other refraction property in this class stays null when nothing is recorded.
        /// </summary>
        public double RefRightSph { get; set; } = 0.0;
        public double RefLeftSph { get; set; } = 0.0;

        public double? RefRightCyl { get; set; }
        public double? RefLeftCyl { get; set; }

        public int? RefRightAxis { get; set; }
        public int? RefLeftAxis { get; set; }

        public double? RefRightAdd { get; set; }
        public double? RefLeftAdd { get; set; }

        public double? RefRightPr { get; set; }
        public double? RefLeftPr { get; set; }

        /// <summary>
        /// PrBa values are whole numbers held as int?, while the matching Pr values are double?.
        /// </summary>
        public int? RefRightPrBa { get; set; }
        public int? RefLeftPrBa { get; set; }

        public double? RefRightMonocularCentrationDistance { get; set; }
        public double? RefLeftMonocularCentrationDistance { get; set; }

        public double? RefRightHeight { get; set; }
        public double? RefLeftHeight { get; set; }

        public double? RefRightPantoscopicAngle { get; set; }
        public double? RefLeftPantoscopicAngle { get; set; }

        public double? RefBackVertexDistance { get; set; }

        public double? RefFrameBowAngle { get; set; }
        #endregion
    }
}
