using ElvoRo.Lib.Common;

namespace ElvoRo.Database.V2.Entities;

/// <summary>
/// Represents a glasses entity stored in the database.
/// </summary>
public class GlassesEntityV2
{
    /// <summary>
    /// The unique identifier of the glasses.
    /// </summary>
    public Guid Id { get; set; } = Guid.NewGuid();

    /// <summary>
    /// The date the glasses were bought.
    /// </summary>
    public DateTime BoughtAt { get; set; }

    /// <summary>
    /// The description of the frame.
    /// </summary>
    public string? FrameDescription { get; set; }

    /// <summary>
    /// The description of the glasses.
    /// </summary>
    public string? GlassesDescription { get; set; }

    /// <summary>
    /// Indicates whether the glasses are marked for deletion.
    /// </summary>
    public bool IsDeleted { get; set; }

    /// <summary>
    /// The manufacturer of the left lens.
    /// </summary>
    public string? LensLeftManufacturer { get; set; }

    /// <summary>
    /// The name of the left lens.
    /// </summary>
    public string? LensLeftName { get; set; }

    /// <summary>
    /// The options for the left lens.
    /// </summary>
    public string? LensLeftOptions { get; set; }

    /// <summary>
    /// The type of the left lens.
    /// </summary>
    public string? LensLeftType { get; set; }

    /// <summary>
    /// The manufacturer of the right lens.
    /// </summary>
    public string? LensRightManufacturer { get; set; }

    /// <summary>
    /// The name of the right lens.
    /// </summary>
    public string? LensRightName { get; set; }

    /// <summary>
    /// The options for the right lens.
    /// </summary>
    public string? LensRightOptions { get; set; }

    /// <summary>
    /// The type of the right lens.
    /// </summary>
    public string? LensRightType { get; set; }

    /// <summary>
    /// The order number of the glasses.
    /// </summary>
    public string OrderNumber { get; set; } = null!;

    /// <summary>
    /// The back vertex distance reference value.
    /// </summary>
    public double? RefBackVertexDistance { get; set; }

    /// <summary>
    /// The frame bow angle reference value.
    /// </summary>
    public double? RefFrameBowAngle { get; set; }

    /// <summary>
    /// The left addition reference value.
    /// </summary>
    public double? RefLeftAdd { get; set; }

    /// <summary>
    /// The left axis reference value.
    /// </summary>
    public int? RefLeftAxis { get; set; }

    /// <summary>
    /// The left cylinder reference value.
    /// </summary>
    public double? RefLeftCyl { get; set; }

    /// <summary>
    /// The left height reference value.
    /// </summary>
    public double? RefLeftHeight { get; set; }

    /// <summary>
    /// The left monocular centration distance reference value.
    /// </summary>
    public double? RefLeftMonocularCentrationDistance { get; set; }

    /// <summary>
    /// The left pantoscopic angle reference value.
    /// </summary>
    public double? RefLeftPantoscopicAngle { get; set; }

    /// <summary>
    /// The left prism reference value.
    /// </summary>
    public double? RefLeftPr { get; set; }

    /// <summary>
    /// The left prism base reference value.
    /// </summary>
    public int? RefLeftPrBa { get; set; }

    /// <summary>
    /// The left spherical reference value.
    /// </summary>
    public double RefLeftSph { get; set; }

    /// <summary>
    /// The right addition reference value.
    /// </summary>
    public double? RefRightAdd { get; set; }

    /// <summary>
    /// The right axis reference value.
    /// </summary>
    public int? RefRightAxis { get; set; }

    /// <summary>
    /// The right cylinder reference value.
    /// </summary>
    public double? RefRightCyl { get; set; }

    /// <summary>
    /// The right height reference value.
    /// </summary>
    public double? RefRightHeight { get; set; }

    /// <summary>
    /// The right monocular centration distance reference value.
    /// </summary>
    public double? RefRightMonocularCentrationDistance { get; set; }

    /// <summary>
    /// The right pantoscopic angle reference value.
    /// </summary>
    public double? RefRightPantoscopicAngle { get; set; }

    /// <summary>
    /// The right prism reference value.
    /// </summary>
    public double? RefRightPr { get; set; }

    /// <summary>
    /// The right prism base reference value.
    /// </summary>
    public int? RefRightPrBa { get; set; }

    /// <summary>
    /// The right spherical reference value.
    /// </summary>
    public double RefRightSph { get; set; }

    /// <summary>
    /// The seller of the glasses.
    /// </summary>
    public string? Seller { get; set; }

    /// <summary>
    /// Indicates whether the entity should be synced.
    /// </summary>
    public bool ShouldSync { get; set; }

    /// <summary>
    /// The traffic suitability of the glasses.
    /// </summary>
    public string? TrafficSuitability { get; set; }

    /// <summary>
    /// Indicates when this entity was synced from the server.
    /// </summary>
    public DateTime UpdatedFromServerAt { get; set; } = DbHelpers.AccountLocked;
}
