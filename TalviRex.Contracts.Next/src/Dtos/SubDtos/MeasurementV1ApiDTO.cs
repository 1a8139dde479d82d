using System;

namespace TalviRex.Contracts.Next.Dtos.SubDtos
{
    /// <summary>
    /// Measurement DTO version 1
    /// </summary>
    public class MeasurementV1ApiDTO
    {
        /// <summary>
        /// Side
        /// </summary>
        public AudiogrammSideV1ApiDTO Side { set; get; }

        /// <summary>
        /// Type
        /// </summary>
        public AudiogramTypeV1ApiDTO Type { set; get; }

        /// <summary>
        /// dB Value for Hz 125 :
        /// </summary>
        public FrequencyV1ApiDTO Hz125 { set; get; }

        /// <summary>
        /// dB Value for Hz 250 :
        /// </summary>
        public FrequencyV1ApiDTO Hz250 { set; get; }

        /// <summary>
        /// dB Value for Hz 500 :
        /// </summary>
        public FrequencyV1ApiDTO Hz500 { set; get; }

        /// <summary>
        /// dB Value for Hz 750 :
        /// </summary>
        public FrequencyV1ApiDTO Hz750 { set; get; }

        /// <summary>
        /// dB Value for Hz 1000 :
        /// </summary>
        public FrequencyV1ApiDTO Hz1000 { set; get; }

        /// <summary>
        /// dB Value for Hz 1500 :
        /// </summary>
        public FrequencyV1ApiDTO Hz1500 { set; get; }

        /// <summary>
        /// dB Value for Hz 2000 :
        /// </summary>
        public FrequencyV1ApiDTO Hz2000 { set; get; }

        /// <summary>
        /// dB Value for Hz 3000 :
        /// </summary>
        public FrequencyV1ApiDTO Hz3000 { set; get; }

        /// <summary>
        /// dB Value for Hz 4000 :
        /// </summary>
        public FrequencyV1ApiDTO Hz4000 { set; get; }

        /// <summary>
        /// dB Value for Hz 6000 :
        /// </summary>
        public FrequencyV1ApiDTO Hz6000 { set; get; }

        /// <summary>
        /// dB Value for Hz 8000 :
        /// </summary>
        public FrequencyV1ApiDTO Hz8000 { set; get; }

        /// <summary>
        /// dB Value for Hz 12000 :
        /// </summary>
        public FrequencyV1ApiDTO Hz12000 { set; get; }
    }
}
