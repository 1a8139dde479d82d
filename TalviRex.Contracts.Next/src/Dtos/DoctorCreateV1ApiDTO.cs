using System;
using TalviRex.Contracts.Next.Dtos.SubDtos;
using TalviRex.Contracts.Next.Interfaces;

namespace TalviRex.Contracts.Next.Dtos
{
    /// <summary>
    /// Doctor payload sent on create; the caller supplies the Id, as IObjectWithId requires, so the
    /// same Id identifies the doctor on later updates.
    /// </summary>
    public class DoctorCreateV1ApiDTO : IObjectWithId
    {
        #region Members

        /// <summary>
        /// Gets or sets the Id
        /// </summary>
        public Guid Id { get; set; }

        /// <summary>
        /// Gets or sets the Name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the Communication
        /// </summary>
        public BusinessCommunicationV1ApiDTO Communication { get; set; }

        /// <summary>
        /// Gets or sets the Address
        /// </summary>
        public AddressV1ApiDTO Address { get; set; }

        #endregion
    }
}
