using TalviRex.Contracts.Next.Dtos.SubDtos;
using TalviRex.Contracts.Next.Interfaces;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace TalviRex.Contracts.Next.Dtos
{
    /// <summary>
    /// Full branch view with its id.
    /// </summary>
    public class BranchV1ApiDTO : IObjectWithId
    {
        public Guid Id { set; get; }

        // branch enterpriseName
        public string Name { set; get; }

        // branch contact info
        public BusinessCommunicationV1ApiDTO Communication { set; get; }

        // branch address
        public AddressV1ApiDTO Address { set; get; }

        public List<OpeningHoursV1ApiDTO> OpeningHours { set; get; }

        // online Termin URL
        public string MakeAppointmentUrl { set; get; }

        // online Termin request form options
        public AppointmentTypeV1ApiDTO AppointmentType { set; get; }
    }

    /// <summary>
    /// The caller supplies the id for a new branch.
    /// </summary>
    public class BranchCreateV1ApiDTO : IObjectWithId
    {
        // branch id, generated on OM
        public Guid Id { set; get; }
        // branch enterpriseName
        public string Name { set; get; }

        // branch contact info
        public BusinessCommunicationV1ApiDTO Communication { set; get; }

        // branch address
        public AddressV1ApiDTO Address { set; get; }
        public List<OpeningHoursV1ApiDTO> OpeningHours { set; get; }

        // online Termin URL
        public string MakeAppointmentUrl { set; get; }

        // online Termin request form options
        public AppointmentTypeV1ApiDTO AppointmentType { set; get; }
    }
    /// <summary>
    /// No id here. The branch being updated is named by the request.
    /// </summary>
    public class BranchUpdateV1ApiDTO
    {
        // branch enterpriseName
        public string Name { set; get; }

        // branch contact info
        public BusinessCommunicationV1ApiDTO Communication { set; get; }

        // branch address
        public AddressV1ApiDTO Address { set; get; }
        public List<OpeningHoursV1ApiDTO> OpeningHours { set; get; }

        // online Termin URL
        public string MakeAppointmentUrl { set; get; }

        // online Termin request form options
        public AppointmentTypeV1ApiDTO AppointmentType { set; get; }
    }


    /// <summary>
    /// Branch credentials. Both must be non-null. Required also rejects empty strings by default.
    /// </summary>
    public class BranchLoginDTO
    {
        [Required(ErrorMessage = "LicenceId Required")]
        public string LicenceId { get; set; }

        [Required(ErrorMessage = "ApplicationKey Required")]
        public string ApplicationKey { get; set; }
    }
}
