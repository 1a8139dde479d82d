using System;

namespace ElvoRo.Entities.SubEntities
{
    /// <summary>
    /// Links a customer to a doctor along with the doctor's role.
    /// </summary>
    public class CustomerDoctor
    {
        public Guid Id { get; set; }

        public DoctorType DoctorType { get; set; }

        /// <summary>
        /// Die Id des Arztes
        /// </summary>
        public Guid DoctorId { get; set; }
    }
}
