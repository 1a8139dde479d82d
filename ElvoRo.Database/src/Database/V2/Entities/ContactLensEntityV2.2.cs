/*
 * Holds one contact-lens purchase record: purchase data, lens details and a reference prescription
 * for the right and left eye, plus the id, deletion, sync and server-update fields inherited from
 * EntityBaseV2. The three dates go through FixDateTimeKindService.TrySpecifyUtcKind in both getter
 * and setter. Prescription values that every lens has are plain numbers, while optional ones are
 * nullable so that a missing value differs from zero.
 */
namespace ElvoRo.Database.V2.Entities;

using System;

public class ContactLensEntityV2 : EntityBaseV2
{
    private DateTime _boughtAt;
    /// <summary>
    /// The setter converts on write and the getter converts again on read, so a value placed in
    /// _boughtAt without the setter still passes through the same call before it is returned.
    /// </summary>
    public DateTime BoughtAt
    {
        get => FixDateTimeKindService.TrySpecifyUtcKind(_boughtAt);
        set => _boughtAt = FixDateTimeKindService.TrySpecifyUtcKind(value);
    }

    public string OrderNumber { get; set; }

    public string Seller { get; set; }

    public string Description { get; set; }

    public string LensRightName { get; set; }

    public string LensLeftName { get; set; }

    public string LensRightManufacturer { get; set; }

    public string LensLeftManufacturer { get; set; }

    public string LensRightMaterial { get; set; }

    public string LensLeftMaterial { get; set; }

    public string LensRightReplacementInterval { get; set; }

    public string LensLeftReplacementInterval { get; set; }

    private DateTime _lensRightLastReplacement;
    public DateTime LensRightLastReplacement
    {
        get => FixDateTimeKindService.TrySpecifyUtcKind(_lensRightLastReplacement);
        set => _lensRightLastReplacement = FixDateTimeKindService.TrySpecifyUtcKind(value);
    }

    private DateTime _lensLeftLastReplacement;
    public DateTime LensLeftLastReplacement
    {
        get => FixDateTimeKindService.TrySpecifyUtcKind(_lensLeftLastReplacement);
        set => _lensLeftLastReplacement = FixDateTimeKindService.TrySpecifyUtcKind(value);
    }

    public string LensRightLotNumber { get; set; }

    public string LensLeftLotNumber { get; set; }

    /// <summary>
    /// Base curve 1 is a plain double, so an unset value reads as 0 rather than null; base curve 2
    /// is nullable and stays null when absent.
    /// </summary>
    public double RefRightBaseCurve1 { get; set; }

    public double RefLeftBaseCurve1 { get; set; }

    public double? RefRightBaseCurve2 { get; set; }

    public double? RefLeftBaseCurve2 { get; set; }

    /// <summary>
    /// Sphere is non-nullable like base curve 1, while diameter, cylinder, axis and addition are
    /// nullable.
    /// </summary>
    public double RefRightSph { get; set; }

    public double RefLeftSph { get; set; }

    public double? RefRightDiameter { get; set; }

    public double? RefLeftDiameter { get; set; }

    public double? RefRightCyl { get; set; }

    public double? RefLeftCyl { get; set; }

    public int? RefRightAxis { get; set; }

    public int? RefLeftAxis { get; set; }

    public double? RefRightAdd { get; set; }

    public double? RefLeftAdd { get; set; }
}
