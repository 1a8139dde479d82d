using TalviRex.Contracts.Next.Dtos.SubDtos;
using TalviRex.Contracts.Next.Interfaces;
using System;
using System.Collections.Generic;

namespace TalviRex.Contracts.Next.Dtos
{
    /// <summary>
    /// Synchronize customer device response version 2
    /// </summary>
    public class SynchronizeCustomerDeviceResponseV2ApiDTO
    {
        /// <summary>
        /// Last sync from server.
        /// </summary>
        public DateTime LastSyncFromServer { get; set; }

        /// <summary>
        /// Customer
        /// </summary>
        public CustomerV1ApiDTO Customer { set; get; }

        /// <summary>
        /// EnterpriseCustomizing
        /// </summary>
        public EnterpriseCustomizingV1ApiDTO EnterpriseCustomizing { set; get; }

        /// <summary>
        /// Available features
        /// </summary>
        public List<AvailableFeatureV2ApiDTO> AvailableFeatures { set; get; }

        /// <summary>
        /// Messages
        /// </summary>
        public DataChangesV1ApiDTO<MessageOnlyForAppV1ApiDTO> MessageChanges { set; get; }

        /// <summary>
        /// Appointment changes.
        /// </summary>
        public DataChangesV1ApiDTO<AppointmentV1ApiDTO> AppointmentChanges { set; get; }

        /// <summary>
        /// Audiogram changes
        /// </summary>
        public DataChangesV1ApiDTO<AudiogramV1ApiDTO> AudiogramChanges { set; get; }

        /// <summary>
        /// HearingSystem changes
        /// </summary>
        public DataChangesV1ApiDTO<HearingSystemV1ApiDTO> HearingSystemChanges { set; get; }

        /// <summary>
        /// ContactLens changes
        /// </summary>
        public DataChangesV1ApiDTO<ContactLensV1ApiDTO> ContactLensChanges { set; get; }

        /// <summary>
        /// Glasses changes
        /// </summary>
        public DataChangesV1ApiDTO<GlassesV1ApiDTO> GlassesChanges { set; get; }

        /// <summary>
        /// Order changes
        /// </summary>
        public DataChangesV1ApiDTO<OrderV1ApiDTO> OrderChanges { set; get; }

        /// <summary>
        /// Branch changes
        /// </summary>
        public DataChangesV1ApiDTO<BranchV1ApiDTO> BranchChanges { set; get; }

        /// <summary>
        /// Doctor changes
        /// </summary>
        public DataChangesV1ApiDTO<DoctorV1ApiDTO> DoctorChanges { set; get; }

        /// <summary>
        /// Serviceplan changes
        /// </summary>
        public DataChangesV1ApiDTO<ServiceV1ApiDTO> ServiceplanChanges { set; get; }

        /// <summary>
        /// Document metadata changes
        /// </summary>
        public DataChangesV1ApiDTO<DocumentMetadataV1ApiDTO> DocumentMetadataChanges { set; get; }
    }
}
