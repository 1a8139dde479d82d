using ElvoRo.Lib.Common;

namespace ElvoRo.Database.V2.Entities;

/// <summary>
/// Represents a contact lens entity stored in the database.
/// </summary>
public class ContactLensEntityV2
{
    /// <summary>
    /// The unique identifier of the contact lens.
    /// </summary>
    public Guid Id { get; set; } = Guid.NewGuid();

    /// <summary>
    /// The date the contact lens was bought.
    /// </summary>
    public DateTime BoughtAt { get; set; }

    /// <summary>
    /// The description of the contact lens.
    /// </summary>
    public string? Description { get; set; }

    /// <summary>
    /// Indicates whether the contact lens is marked for deletion.
    /// </summary>
    public bool IsDeleted { get; set; }

    /// <summary>
    /// The date the left lens was last replaced.
    /// </summary>
    public DateTime LensLeftLastReplacement { get; set; }

    /// <summary>
    /// The lot number of the left lens.
    /// </summary>
    public string? LensLeftLotNumber { get; set; }

    /// <summary>
    /// The manufacturer of the left lens.
    /// </summary>
    public string? LensLeftManufacturer { get; set; }

    /// <summary>
    /// The material of the left lens.
    /// </summary>
    public string? LensLeftMaterial { get; set; }

    /// <summary>
    /// The name of the left lens.
    /// </summary>
    public string? LensLeftName { get; set; }

    /// <summary>
    /// The replacement interval of the left lens.
    /// </summary>
    public string? LensLeftReplacementInterval { get; set; }

    /// <summary>
    /// The date the right lens was last replaced.
    /// </summary>
    public DateTime LensRightLastReplacement { get; set; }

    /// <summary>
    /// The lot number of the right lens.
    /// </summary>
    public string? LensRightLotNumber { get; set; }

    /// <summary>
    /// The manufacturer of the right lens.
    /// </summary>
    public string? LensRightManufacturer { get; set; }

    /// <summary>
    /// The material of the right lens.
    /// </summary>
    public string? LensRightMaterial { get; set; }

    /// <summary>
    /// The name of the right lens.
    /// </summary>
    public string? LensRightName { get; set; }

    /// <summary>
    /// The replacement interval of the right lens.
    /// </summary>
    public string? LensRightReplacementInterval { get; set; }

    /// <summary>
    /// The order number for the contact lens.
    /// </summary>
    public string? OrderNumber { get; set; }

    /// <summary>
    /// The addition value for the left reference lens.
    /// </summary>
    public double? RefLeftAdd { get; set; }

    /// <summary>
    /// The axis value for the left reference lens.
    /// </summary>
    public int? RefLeftAxis { get; set; }

    /// <summary>
    /// The primary base curve for the left reference lens.
    /// </summary>
    public double RefLeftBaseCurve1 { get; set; }

    /// <summary>
    /// The secondary base curve for the left reference lens.
    /// </summary>
    public double? RefLeftBaseCurve2 { get; set; }

    /// <summary>
    /// The cylinder value for the left reference lens.
    /// </summary>
    public double? RefLeftCyl { get; set; }

    /// <summary>
    /// The diameter for the left reference lens.
    /// </summary>
    public double? RefLeftDiameter { get; set; }

    /// <summary>
    /// The spherical value for the left reference lens.
    /// </summary>
    public double RefLeftSph { get; set; }

    /// <summary>
    /// The addition value for the right reference lens.
    /// </summary>
    public double? RefRightAdd { get; set; }

    /// <summary>
    /// The axis value for the right reference lens.
    /// </summary>
    public int? RefRightAxis { get; set; }

    /// <summary>
    /// The primary base curve for the right reference lens.
    /// </summary>
    public double RefRightBaseCurve1 { get; set; }

    /// <summary>
    /// The secondary base curve for the right reference lens.
    /// </summary>
    public double? RefRightBaseCurve2 { get; set; }

    /// <summary>
    /// The cylinder value for the right reference lens.
    /// </summary>
    public double? RefRightCyl { get; set; }

    /// <summary>
    /// The diameter for the right reference lens.
    /// </summary>
    public double? RefRightDiameter { get; set; }

    /// <summary>
    /// The spherical value for the right reference lens.
    /// </summary>
    public double RefRightSph { get; set; }

    /// <summary>
    /// The seller of the contact lens.
    /// </summary>
    public string? Seller { get; set; }

    /// <summary>
    /// A flag indicating whether the entity should be synced to the server.
    /// </summary>
    public bool ShouldSync { get; set; }

    /// <summary>
    /// Indicates when this entity was synced from the server.
    /// </summary>
    public DateTime UpdatedFromServerAt { get; set; } = DbHelpers.AccountLocked;
}
