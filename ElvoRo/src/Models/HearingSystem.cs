/*
 * Describes one hearing device with its product and serial numbers, purchase date, optional
 * guarantee end, battery type and side; it derives from NotifyPropertyChangedBase, but its
 * auto-properties raise no notifications themselves.
 */
using ElvoRo.Models.SubModels;
using ElvoRo.Utils;
using System;
using System.Reflection.Emit;

namespace ElvoRo.Models
{
    public class HearingSystem : NotifyPropertyChangedBase
    {
        public Guid Id { get; set; }
        public string ProductNumber { get; set; }
        public string Name { get; set; }
        public string SerialNumber { get; set; }
        public DateTime BoughtAt { get; set; }
        public DateTime? GuaranteeUntil { get; set; }
        public string BatteryType { get; set; }
        public ProductSide Side { get; set; }
    }
}
