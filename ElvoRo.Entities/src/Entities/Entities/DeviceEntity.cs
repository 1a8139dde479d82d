/*
 * Records one device registered for a customer: its registration and last-access times,
 * descriptive text fields and a notification token. Both dates default to DateTime.MinValue, and
 * Platform, Idiom and Type default to their Unknown members (value 0), so a fresh instance reads
 * as unidentified.
 */
using System;
using Common.Interfaces;
using ElvoRo.Entities.Interfaces;
using ElvoRo.Entities.SubEntities;
using SubEntity = ElvoRo.Entities.SubEntities;

namespace ElvoRo.Entities.Entities
{
    public class DeviceEntity : IEntityBase, IHaveCustomerId
    {
        #region Propiedades *******************************
        public Guid Id { get; set; }

        public Guid CustomerId { get; set; }

        public DateTime RegistrationAt { get; set; } = DateTime.MinValue;

        public DateTime LastAccessAt { get; set; } = DateTime.MinValue;

        public string Name { get; set; }

        public string Manufacturer { get; set; }

        public string Model { get; set; }

        public string OSVersion { get; set; }

        /// <summary>
        /// The SubEntity alias only qualifies these Unknown defaults; the property types use the
        /// plain using directive.
        /// </summary>
        public DevicePlateform Platform { get; set; } = SubEntity.DevicePlateform.Unknown;

        public DeviceIdiom Idiom { get; set; } = SubEntity.DeviceIdiom.Unknown;

        public DeviceType Type { get; set; } = SubEntity.DeviceType.Unknown;

        public string NotificationToken { get; set; }
        #endregion
    }
}
