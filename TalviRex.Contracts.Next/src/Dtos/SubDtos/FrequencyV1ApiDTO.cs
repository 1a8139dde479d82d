namespace TalviRex.Contracts.Next.Dtos.SubDtos
{
    /// <summary>
    /// Frequency version 1
    /// </summary>
    public class FrequencyV1ApiDTO
    {
        /// <summary>
        /// Decibel value
        /// </summary>
        public int dB { set; get; }

        /// <summary>
        /// Point type
        /// </summary>
        public PointTypeV1ApiDTO PointType { set; get; }
    }
}
