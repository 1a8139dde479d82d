using TalviRex.Contracts.Next.Dtos.SubDtos;
using TalviRex.Contracts.Next.Interfaces;
using System;

namespace TalviRex.Contracts.Next.Dtos
{
    /// <summary>
    /// Base service version 1
    /// </summary>
    public abstract class ServiceBaseV1ApiDTO
    {
        /// <summary>
        /// Id of appointment on server
        /// </summary>
        public Guid? AppointmentId { get; set; }

        /// <summary>
        /// Start date
        /// </summary>
        public DateTime Start { set; get; }

        /// <summary>
        /// End date
        /// </summary>
        public DateTime End { set; get; }

        /// <summary>
        /// Done date
        /// </summary>
        public DateTime? DoneDate { set; get; }

        /// <summary>
        /// Period description
        /// </summary>
        public string PeriodDescription { set; get; }

        /// <summary>
        /// Category
        /// </summary>
        public string Category { set; get; }

        /// <summary>
        /// Title
        /// </summary>
        public string Title { set; get; }

        /// <summary>
        /// Description
        /// </summary>
        public string Description { set; get; }

        /// <summary>
        /// Duration
        /// </summary>
        public string Duration { set; get; }

        /// <summary>
        /// State comment
        /// </summary>
        public string StateComment { set; get; }

        /// <summary>
        /// State color
        /// </summary>
        public string StateColor { set; get; }

        /// <summary>
        /// Make appointment URL
        /// </summary>
        public string MakeAppointmentUrl { set; get; }

        /// <summary>
        /// Appointment type
        /// </summary>
        public AppointmentTypeV1ApiDTO AppointmentType { set; get; }
    }
}
