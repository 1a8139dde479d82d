/*
 * Links a customer to a doctor by DoctorId, tagged with a DoctorType, under its own Id.
 */
using System;

namespace ElvoRo.Models.SubModels
{
    public class CustomerDoctor
    {
        public Guid Id { get; set; }
        public DoctorType DoctorType { get; set; }
        public Guid DoctorId { get; set; }
    }
}
