/*
 * Groups a device registration's data: an RsaKeys value from the SyncServer contracts, a
 * registration token, a PIN and the customer and device ids.
 */
using System;
using SyncServer.Contracts.Models;

namespace ElvoRo.Models
{
    public class Registration
    {
        public RsaKeys RsaKeys { get; set; }
        public string RegistrationToken { get; set; }
        public string Pin { get; set; }
        public Guid CustomerId { get; set; }
        public Guid DeviceId { get; set; }
    }
}
