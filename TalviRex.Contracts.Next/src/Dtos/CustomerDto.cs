using TalviRex.Contracts.Next.Dtos.SubDtos;
using TalviRex.Contracts.Next.Interfaces;
using TalviRex.Contracts.Next.Validation;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace TalviRex.Contracts.Next.Dtos
{
    /// <summary>
    /// Read model. Fields marked "only for query" are filled by the server and ignored on input.
    /// </summary>
    public class CustomerV1ApiDTO : IObjectWithId
    {
        public Guid Id { set; get; }

        public Guid BranchId { set; get; }

        // customer doctors
        public List<CustomerDoctorV1ApiDTO> Doctors { set; get; }

        // all existing optional external Ids from all enterprise licences in concat String
        public string ExternalCustomerNumber { set; get; } //only for query

        // customer first-, last name and title
        public string FirstName { set; get; }
        public string LastName { set; get; }
        public string Title { set; get; }

        //only for query
        public string Salutation { set; get; }
        public string MailSalutation { set; get; } //only for query

        // customer contact info
        public CustomerCommunicationV1ApiDTO Communication { set; get; }

        // customer address
        public AddressV1ApiDTO Address { set; get; }

        /// <summary>
        /// V1 dates carry no UTC rule.
        /// </summary>
        public DateTime? Birthday { set; get; }
        public DateTime? FirstVisit { set; get; }
        public DateTime? LastVisit { set; get; }
    }

    /// <summary>
    /// The caller supplies the id for a new customer.
    /// </summary>
    public class CustomerCreateV1ApiDTO : IObjectWithId
    {
        public Guid Id { set; get; }

        public Guid BranchId { set; get; }

        // customer doctors
        public List<CustomerDoctorV1ApiDTO> Doctors { set; get; }

        // all existing optional external Ids from all enterprise licences in concat String
        public string ExternalCustomerNumber { set; get; }

        // customer first-, last name and title
        public string FirstName { set; get; }
        public string LastName { set; get; }
        public string Title { set; get; }
        public string Salutation { set; get; }
        public string MailSalutation { set; get; }

        // customer contact info
        public CustomerCommunicationV1ApiDTO Communication { set; get; }

        // customer address
        public AddressV1ApiDTO Address { set; get; }

        public DateTime? Birthday { set; get; }
        public DateTime? FirstVisit { set; get; }
        public DateTime? LastVisit { set; get; }
    }

    /// <summary>
    /// No id here. The customer being updated is named by the request.
    /// </summary>
    public class CustomerUpdateV1ApiDTO
    {
        public Guid BranchId { set; get; }

        // customer doctors
        public List<CustomerDoctorV1ApiDTO> Doctors { set; get; }

        // all existing optional external Ids from all enterprise licences in concat String
        public string ExternalCustomerNumber { set; get; }

        // customer first-, last name and title
        public string FirstName { set; get; }
        public string LastName { set; get; }
        public string Title { set; get; }
        public string Salutation { set; get; }
        public string MailSalutation { set; get; }

        // customer contact info
        public CustomerCommunicationV1ApiDTO Communication { set; get; }

        // customer address
        public AddressV1ApiDTO Address { set; get; }

        public DateTime? Birthday { set; get; }
        public DateTime? FirstVisit { set; get; }
        public DateTime? LastVisit { set; get; }
    }

    /// <summary>
    /// Like V1 create, but the date fields must be UTC when present.
    /// </summary>
    public class CustomerCreateV2ApiDTO : IObjectWithId
    {
        public Guid Id { set; get; }

        public Guid BranchId { set; get; }

        // customer doctors
        public List<CustomerDoctorV1ApiDTO> Doctors { set; get; }

        // all existing optional external Ids from all enterprise licences in concat String
        public string ExternalCustomerNumber { set; get; }

        // customer first-, last name and title
        public string FirstName { set; get; }
        public string LastName { set; get; }
        public string Title { set; get; }
        public string Salutation { set; get; }
        public string MailSalutation { set; get; }

        // customer contact info
        public CustomerCommunicationV1ApiDTO Communication { set; get; }

        // customer address
        public AddressV1ApiDTO Address { set; get; }

        [IsUtcDateTime]
        public DateTime? Birthday { set; get; }

        [IsUtcDateTime]
        public DateTime? FirstVisit { set; get; }

        [IsUtcDateTime]
        public DateTime? LastVisit { set; get; }
    }

    /// <summary>
    /// Like V1 update, but the date fields must be UTC when present.
    /// </summary>
    public class CustomerUpdateV2ApiDTO
    {
        public Guid BranchId { set; get; }

        // customer doctors
        public List<CustomerDoctorV1ApiDTO> Doctors { set; get; }

        // all existing optional external Ids from all enterprise licences in concat String
        public string ExternalCustomerNumber { set; get; }

        // customer first-, last name and title
        public string FirstName { set; get; }
        public string LastName { set; get; }
        public string Title { set; get; }
        public string Salutation { set; get; }
        public string MailSalutation { set; get; }

        // customer contact info
        public CustomerCommunicationV1ApiDTO Communication { set; get; }

        // customer address
        public AddressV1ApiDTO Address { set; get; }

        [IsUtcDateTime]
        public DateTime? Birthday { set; get; }

        [IsUtcDateTime]
        public DateTime? FirstVisit { set; get; }

        [IsUtcDateTime]
        public DateTime? LastVisit { set; get; }
    }


    /// <summary>
    /// Body sent by LoginCustomerAsync.
    /// </summary>
    public class CustomerLoginDTO
    {
        /// <summary>
        /// Required never fails on a Guid, so Guid.Empty passes here too.
        /// </summary>
        [Required(ErrorMessage = "CustomerId Required")]
        public Guid CustomerId { get; set; }

        [Required(ErrorMessage = "DeviceId Required")]
        public Guid DeviceId { get; set; }

        /// <summary>
        /// Null or empty fails validation, since Required rejects empty strings by default.
        /// </summary>
        [Required(ErrorMessage = "Token Required")]
        public string Token { get; set; }
    }
}
