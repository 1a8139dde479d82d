/*
 * Stores a customer's settings as one synchronized record: the PIN, whether the privacy policy was
 * agreed to, and the customer's devices. ShouldSync defaults to true, and IsPrivacyPolicyAgreed
 * defaults to false.
 */
using Common.Interfaces;
using ElvoRo.Entities.Entities;
using System;
using System.Collections.Generic;

namespace ElvoRo.Entities
{
    public class CustomerConfigurationEntity : ISyncModelBase, IEntityBase
    {
        public Guid Id { get; set; }

        public Guid CustomerId { get; set; }

        public bool ShouldSync { get; set; } = true;

        public string SynchronizedAt { get; set; }

        /// <summary>
        /// Die PIN des Kunden.
        /// </summary>
        public string Pin { get; set; }

        public bool IsPrivacyPolicyAgreed { get; set; }

        public List<DeviceEntity> Devices { get; set; }
    }
}
