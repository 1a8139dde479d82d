/*
 * Contact lens purchase record, with lens details and prescription values kept as separate right
 * and left properties. In the prescription block, the first base curve and sphere are non-nullable
 * and default to 0. The second base curve, diameter, cylinder, axis and addition are nullable and
 * can be absent.
 */
namespace ElvoRo.Models;

public class ContactLens
{
	public bool IsExpanded { get; set; }
	public DateTime BoughtAt { get; set; }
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
	/// <summary>
	/// Null when no last replacement date is recorded for that lens.
	/// </summary>
	public DateTime? LensRightLastReplacement { get; set; }
	public DateTime? LensLeftLastReplacement { get; set; }
	public string LensRightLotNumber { get; set; }
	public string LensLeftLotNumber { get; set; }

	// Prescription Rx
	public double RefRightBaseCurve1 { get; set; }
	public double RefLeftBaseCurve1 { get; set; }
	public double? RefRightBaseCurve2 { get; set; }
	public double? RefLeftBaseCurve2 { get; set; }
	public double RefRightSph { get; set; }
	public double RefLeftSph { get; set; }
	public double? RefRightDiameter { get; set; }
	public double? RefLeftDiameter { get; set; }
	public double? RefRightCyl { get; set; }
	public double? RefLeftCyl { get; set; }
	/// <summary>
	/// Axis is stored as a whole number, unlike the other prescription values, which are doubles.
	/// </summary>
	public int? RefRightAxis { get; set; }
	public int? RefLeftAxis { get; set; }
	public double? RefRightAdd { get; set; }
	public double? RefLeftAdd { get; set; }
}
