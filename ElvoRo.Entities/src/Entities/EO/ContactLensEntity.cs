/*
 * Holds one contact-lens purchase for a customer as a flat record. It has no logic: product
 * details come first, then lens data and refraction values for each eye, each kept as a Right/Left
 * pair of properties. ContactLensListEntity gathers these records in its EntityList.
 */
using System;
using Common.Interfaces;
using ElvoRo.Entities.Interfaces;

namespace ElvoRo.Entities.EO
{
    public class ContactLensEntity : IEntityBase, IHaveCustomerId
    {
        public Guid Id { get; set; }

        public Guid CustomerId { get; set; }

        #region Product *******************************
        /// <summary>
        /// The default is DateTime.MinValue, not null, so a purchase date that was never set shows
        /// up as MinValue.
        /// </summary>
        public DateTime BoughtAt { get; set; } = DateTime.MinValue;

        public string OrderNumber { get; set; }

        public string Seller { get; set; }

        public string Description { get; set; }
        #endregion

        #region Lens **********************************
        public string LensRightName { get; set; }
        public string LensLeftName { get; set; }

        public string LensRightManufacturer { get; set; }
        public string LensLeftManufacturer { get; set; }

        public string LensRightMaterial { get; set; }
        public string LensLeftMaterial { get; set; }

        public string LensRightReplacementInterval { get; set; }
        public string LensLeftReplacementInterval { get; set; }

        /// <summary>
        /// Unlike BoughtAt, these are nullable, so null means no last replacement is recorded for
        /// that eye.
        /// </summary>
        public DateTime? LensRightLastReplacement { get; set; }
        public DateTime? LensLeftLastReplacement { get; set; }

        public string LensRightLotNumber { get; set; }
        public string LensLeftLotNumber { get; set; }
        #endregion

        #region Refraction ****************************
        /// <summary>
        /// BaseCurve1 and Sph are not nullable and default to 0.0, so an unset value looks the same
        /// as a real zero. The second base curve and all the other refraction values stay null when
        /// absent.
        /// </summary>
        public double RefRightBaseCurve1 { get; set; } = 0.0;
        public double RefLeftBaseCurve1 { get; set; } = 0.0;

        public double? RefRightBaseCurve2 { get; set; }
        public double? RefLeftBaseCurve2 { get; set; }

        public double RefRightSph { get; set; } = 0.0;
        public double RefLeftSph { get; set; } = 0.0;

        public double? RefRightDiameter { get; set; }
        public double? RefLeftDiameter { get; set; }

        public double? RefRightCyl { get; set; }
        public double? RefLeftCyl { get; set; }

        /// <summary>
        /// Axis values are whole numbers held as int?, unlike the double values around them.
        /// </summary>
        public int?  RefRightAxis { get; set; }
        public int?  RefLeftAxis { get; set; }

        public double? RefRightAdd { get; set; }
        public double? RefLeftAdd { get; set; }
        #endregion
    }
}
