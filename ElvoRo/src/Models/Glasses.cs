/*
 * Holds one pair of glasses as plain settable data: purchase and seller details, frame and lens
 * descriptions, and refraction values kept as separate Right and Left properties per eye.
 */
using System;

namespace ElvoRo.Models
{
    public class Glasses
    {
        /// <summary>
        /// A plain auto-property with no change notification, so bindings are not told when it
        /// changes in code.
        /// </summary>
        public bool IsExpanded { get; set; }
        public DateTime BoughtAt { get; set; }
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
        /// Only the sphere values are non-nullable and read 0 when unset; every other refraction
        /// value is nullable and stays null when absent.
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
        public int? RefRightPrBa { get; set; }
        public int? RefLeftPrBa { get; set; }
        public double? RefRightMonocularCentrationDistance { get; set; }
        public double? RefLeftMonocularCentrationDistance { get; set; }
        public double? RefRightHeight { get; set; }
        public double? RefLeftHeight { get; set; }
        public double? RefRightPantoscopicAngle { get; set; }
        public double? RefLeftPantoscopicAngle { get; set; }
        /// <summary>
        /// Back vertex distance and frame bow angle are single values for the whole frame, not per
        /// eye.
        /// </summary>
        public double? RefBackVertexDistance { get; set; }
        public double? RefFrameBowAngle { get; set; }
    }
}
