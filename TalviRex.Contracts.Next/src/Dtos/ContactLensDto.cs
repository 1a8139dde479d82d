/*
 * Defines contact lens purchase payloads with paired right and left lens fields and refraction
 * values, in V1 and V2 generations. The V2 base marks BoughtAt with IsUtcDateTime and makes the
 * two last-replacement dates nullable and UTC-checked. V1 keeps those dates as plain DateTime.
 * Unlike appointments and audiograms, the single refresh types here also carry a CustomerId,
 * alongside the one on each plural wrapper.
 */
using TalviRex.Contracts.Next.Interfaces;
using TalviRex.Contracts.Next.Validation;
using System;
using System.Collections.Generic;

namespace TalviRex.Contracts.Next.Dtos
{
    /// <summary>
    /// Value-type members such as BoughtAt, BaseCurve1 and Sph hold 0 or DateTime.MinValue when the
    /// sender leaves them out, so an absent value cannot be told apart from a real zero. The
    /// nullable members stay null instead.
    /// </summary>
    public abstract class ContactLensBaseV1ApiDTO : IObjectWithId
    {
        public Guid Id { get; set; }

        public DateTime BoughtAt { get; set; }
        public string OrderNumber { get; set; }
        public string Seller { get; set; } //not mandatory for desktop
        public string Description { get; set; } //not mandatory for desktop

        public string LensRightName { get; set; }
        public string LensLeftName { get; set; }
        public string LensRightManufacturer { get; set; }
        public string LensLeftManufacturer { get; set; }
        public string LensRightMaterial { get; set; }
        public string LensLeftMaterial { get; set; }
        public string LensRightReplacementInterval { get; set; }
        public string LensLeftReplacementInterval { get; set; }
        /// <summary>
        /// These are non-nullable in V1, so an unset last replacement reads as DateTime.MinValue
        /// rather than null.
        /// </summary>
        public DateTime LensRightLastReplacement { get; set; }
        public DateTime LensLeftLastReplacement { get; set; }
        public string LensRightLotNumber { get; set; }
        public string LensLeftLotNumber { get; set; }


        /// <summary>
        /// BaseCurve1 and Sph are required doubles for both eyes. BaseCurve2, diameter, cyl, axis
        /// and add are nullable, and axis alone is an integer.
        /// </summary>
        public double RefRightBaseCurve1 { get; set; }
        public double RefLeftBaseCurve1 { get; set; }
        public double? RefRightBaseCurve2 { get; set; } //not mandatory for desktop
        public double? RefLeftBaseCurve2 { get; set; } //not mandatory for desktop

        public double RefRightSph { get; set; }
        public double RefLeftSph { get; set; }
        public double? RefRightDiameter { get; set; } //not mandatory for desktop
        public double? RefLeftDiameter { get; set; } //not mandatory for desktop

        public double? RefRightCyl { get; set; }
        public double? RefLeftCyl { get; set; }
        public int? RefRightAxis { get; set; }
        public int? RefLeftAxis { get; set; }
        public double? RefRightAdd { get; set; }
        public double? RefLeftAdd { get; set; }
    }

    public abstract class ContactLensBaseV2ApiDTO : IObjectWithId
    {
        public Guid Id { get; set; }

        /// <summary>
        /// BoughtAt stays non-nullable in V2 and gains the UTC attribute.
        /// </summary>
        [IsUtcDateTime]
        public DateTime BoughtAt { get; set; }
        public string OrderNumber { get; set; }
        public string Seller { get; set; } //not mandatory for desktop
        public string Description { get; set; } //not mandatory for desktop

        public string LensRightName { get; set; }
        public string LensLeftName { get; set; }
        public string LensRightManufacturer { get; set; }
        public string LensLeftManufacturer { get; set; }
        public string LensRightMaterial { get; set; }
        public string LensLeftMaterial { get; set; }
        public string LensRightReplacementInterval { get; set; }
        public string LensLeftReplacementInterval { get; set; }

        /// <summary>
        /// This date is nullable in V2, so it can be left out as null; the UTC attribute is placed
        /// on the nullable value.
        /// </summary>
        [IsUtcDateTime]
        public DateTime? LensRightLastReplacement { get; set; }

        [IsUtcDateTime]
        public DateTime? LensLeftLastReplacement { get; set; }
        public string LensRightLotNumber { get; set; }
        public string LensLeftLotNumber { get; set; }


        public double RefRightBaseCurve1 { get; set; }
        public double RefLeftBaseCurve1 { get; set; }
        public double? RefRightBaseCurve2 { get; set; } //not mandatory for desktop
        public double? RefLeftBaseCurve2 { get; set; } //not mandatory for desktop

        public double RefRightSph { get; set; }
        public double RefLeftSph { get; set; }
        public double? RefRightDiameter { get; set; } //not mandatory for desktop
        public double? RefLeftDiameter { get; set; } //not mandatory for desktop

        public double? RefRightCyl { get; set; }
        public double? RefLeftCyl { get; set; }
        public int? RefRightAxis { get; set; }
        public int? RefLeftAxis { get; set; }
        public double? RefRightAdd { get; set; }
        public double? RefLeftAdd { get; set; }
    }

    public class ContactLensV1ApiDTO : ContactLensBaseV1ApiDTO
    {
        public Guid CustomerId { get; set; }
    }

    public class ContactLensCreateV1ApiDTO : ContactLensBaseV1ApiDTO
    {
        public Guid CustomerId { get; set; }
    }

    public class ContactLensUpdateV1ApiDTO : ContactLensBaseV1ApiDTO
    {
        public Guid CustomerId { get; set; }
    }

    /// <summary>
    /// Refresh items here carry their own CustomerId as well as the one on the plural wrapper, and
    /// nothing in these types forces the two to match.
    /// </summary>
    public class ContactLensRefreshV1ApiDTO : ContactLensBaseV1ApiDTO
    {
        public Guid CustomerId { get; set; }
    }

    public class ContactLensesRefreshV1ApiDTO
    {
        public Guid CustomerId { get; set; }
        public List<ContactLensRefreshV1ApiDTO> ContactLenses { get; set; }
    }

    public class ContactLensCreateV2ApiDTO : ContactLensBaseV2ApiDTO
    {
        public Guid CustomerId { get; set; }
    }

    public class ContactLensUpdateV2ApiDTO : ContactLensBaseV2ApiDTO
    {
        public Guid CustomerId { get; set; }
    }

    public class ContactLensRefreshV2ApiDTO : ContactLensBaseV2ApiDTO
    {
        public Guid CustomerId { get; set; }
    }

    /// <summary>
    /// Has the same shape as the V1 wrapper but is typed to the V2 refresh entries, which carry the
    /// UTC-checked dates.
    /// </summary>
    public class ContactLensesRefreshV2ApiDTO
    {
        public Guid CustomerId { get; set; }
        public List<ContactLensRefreshV2ApiDTO> ContactLenses { get; set; }
    }

}
