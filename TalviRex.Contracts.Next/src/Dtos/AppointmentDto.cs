/*
 * Defines appointment payloads in two generations. V1 types derive from a base whose Start and End
 * carry no attribute, and V2 types from a base that marks both with IsUtcDateTime. Create and
 * update types add a CustomerId. Single refresh types add nothing, and the plural refresh wrappers
 * hold one CustomerId for a whole list. Both bases satisfy IObjectWithId through their Id
 * property.
 */
using TalviRex.Contracts.Next.Interfaces;
using TalviRex.Contracts.Next.Validation;
using System;

namespace TalviRex.Contracts.Next.Dtos
{
    public abstract class AppointmentBaseV1ApiDTO : IObjectWithId
    {
        //only need to set if updating
        public Guid Id { get; set; }
        public Guid BranchId { get; set; }
        public DateTime Start { get; set; }
        public DateTime End { get; set; }
        public bool AllDay { get; set; }
        public string Title { get; set; }
    }

    public abstract class AppointmentBaseV2ApiDTO : IObjectWithId
    {
        //only need to set if updating
        public Guid Id { get; set; }
        public Guid BranchId { get; set; }

        /// <summary>
        /// Only the V2 base marks Start and End for UTC validation; AllDay and Title are the same
        /// as in V1.
        /// </summary>
        [IsUtcDateTime]
        public DateTime Start { get; set; }

        [IsUtcDateTime]
        public DateTime End { get; set; }
        public bool AllDay { get; set; }
        public string Title { get; set; }
    }

    public class AppointmentV1ApiDTO : AppointmentBaseV1ApiDTO
    {
        public Guid CustomerId { get; set; }
    }

    public class AppointmentCreateV1ApiDTO : AppointmentBaseV1ApiDTO
    {
        public Guid CustomerId { get; set; }
    }

    public class AppointmentUpdateV1ApiDTO : AppointmentBaseV1ApiDTO
    {
        public Guid CustomerId { get; set; }
    }

    public class AppointmentRefreshV1ApiDTO : AppointmentBaseV1ApiDTO
    {

    }

    public class AppointmentsRefreshV1ApiDTO
    {
        public Guid CustomerId { get; set; }
        /// <summary>
        /// The list is null until it is assigned. The items have no CustomerId of their own, so the
        /// wrapper's CustomerId is the only one sent with them.
        /// </summary>
        public System.Collections.Generic.List<AppointmentRefreshV1ApiDTO> Appointments { get; set; }
    }

    public class AppointmentCreateV2ApiDTO : AppointmentBaseV2ApiDTO
    {
        public Guid CustomerId { get; set; }
    }

    public class AppointmentUpdateV2ApiDTO : AppointmentBaseV2ApiDTO
    {
        public Guid CustomerId { get; set; }
    }

    public class AppointmentRefreshV2ApiDTO : AppointmentBaseV2ApiDTO
    {

    }

    public class AppointmentsRefreshV2ApiDTO
    {
        public Guid CustomerId { get; set; }
        public System.Collections.Generic.List<AppointmentRefreshV2ApiDTO> Appointments { get; set; }
    }
}
