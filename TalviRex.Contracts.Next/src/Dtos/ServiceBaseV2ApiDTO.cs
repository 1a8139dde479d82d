using TalviRex.Contracts.Next.Dtos.SubDtos;
using TalviRex.Contracts.Next.Validation;
using System;

namespace TalviRex.Contracts.Next.Dtos
{
    /// <summary>
    /// Base service version 2
    /// </summary>
    public abstract class ServiceBaseV2ApiDTO
    {
        /// <summary>
        /// Id of appointment on server
        /// </summary>
        public Guid? AppointmentId { get; set; }

        /// <summary>
        /// Start date
        /// </summary>
        [IsUtcDateTime]
        public DateTime Start { set; get; }

        /// <summary>
        /// End date
        /// </summary>
        [IsUtcDateTime]
        public DateTime End { set; get; }

        /// <summary>
        /// Done date
        /// </summary>
        [IsUtcDateTime]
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
