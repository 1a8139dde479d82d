/*
 * Holds one glasses purchase record: purchase data, frame and lens descriptions, a reference
 * prescription per eye and two fitting values shared by both eyes. BoughtAt passes through
 * FixDateTimeKindService.TrySpecifyUtcKind on read and write.
 */
namespace ElvoRo.Database.V2.Entities;

using System;

public class GlassesEntityV2 : EntityBaseV2
{
    private DateTime _boughtAt;
    public DateTime BoughtAt
    {
        get => FixDateTimeKindService.TrySpecifyUtcKind(_boughtAt);
        set => _boughtAt = FixDateTimeKindService.TrySpecifyUtcKind(value);
    }

    public string OrderNumber { get; set; }

    public string Seller { get; set; }

    public string FrameDescription { get; set; }

    public string GlassesDescription { get; set; }

    public string TrafficSuitability { get; set; }

    public string LensRightName { get; set; }

    public string LensLeftName { get; set; }

    public string LensRightType { get; set; }

    public string LensLeftType { get; set; }

    public string LensRightManufacturer { get; set; }

    public string LensLeftManufacturer { get; set; }

    public string LensRightOptions { get; set; }

    public string LensLeftOptions { get; set; }

    /// <summary>
    /// Sphere is the only non-nullable prescription value per eye, so an unset sphere reads as 0;
    /// every other refraction and fitting value is nullable and stays null when absent.
    /// </summary>
    public double RefRightSph { get; set; }

    public double RefLeftSph { get; set; }

    public double? RefRightCyl { get; set; }

    public double? RefLeftCyl { get; set; }

    public int? RefRightAxis { get; set; }

    public int? RefLeftAxis { get; set; }

    public double? RefRightAdd { get; set; }

    public double? RefLeftAdd { get; set; }

    public double? RefRightPr { get; set; }

    public double? RefLeftPr { get; set; }

    /// <summary>
    /// PrBa is an int? that sits beside the double? Pr value above; either one can be null on its
    /// own.
    /// </summary>
    public int? RefRightPrBa { get; set; }

    public int? RefLeftPrBa { get; set; }

    public double? RefRightMonocularCentrationDistance { get; set; }

    public double? RefLeftMonocularCentrationDistance { get; set; }

    public double? RefRightHeight { get; set; }

    public double? RefLeftHeight { get; set; }

    public double? RefRightPantoscopicAngle { get; set; }

    public double? RefLeftPantoscopicAngle { get; set; }

    /// <summary>
    /// Back vertex distance and frame bow angle are single values for the whole frame, not per eye.
    /// </summary>
    public double? RefBackVertexDistance { get; set; }

    public double? RefFrameBowAngle { get; set; }
}
