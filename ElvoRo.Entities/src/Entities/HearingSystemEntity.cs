using Common.Interfaces;
using ElvoRo.Entities.Interfaces;
using ElvoRo.Entities.SubEntities;
using System;

namespace ElvoRo.Entities
{
    /// <summary>
    /// A hearing device of a customer, for one side.
    /// </summary>
    public class HearingSystemEntity : IEntityBase, IHaveCustomerId
    {
        public Guid Id { get; set; }

        public Guid CustomerId { get; set; }

        /// <summary>
        /// Produkt-Nummer des Hörsystems.
        /// </summary>
        public string ProductNumber { get; set; }
        
        /// <summary>
        /// Der Modell-Name des Hörsystems
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Seriennummer des Hörgerätes.
        /// </summary>
        public string SerialNumber { get; set; }

        /// <summary>
        /// Das Kaufdatum
        /// </summary>
        public DateTime BoughtAt { get; set; }

        /// <summary>
        /// Das Ende der Gewährleistung
        /// </summary>
        public DateTime? GuaranteeUntil { get; set; }
        
        /// <summary>
        /// Der Batterie-Typ des Hörgerätes.
        /// </summary>
        public string BatteryType { get; set; }

        /// <summary>
        /// The ear or side this device is fitted to.
        /// </summary>
        public ProductSide Side { get; set; }
    }
}
