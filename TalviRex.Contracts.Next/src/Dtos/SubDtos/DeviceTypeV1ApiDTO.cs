namespace TalviRex.Contracts.Next.Dtos.SubDtos
{
    /// <summary>
    /// Device type
    /// </summary>
    public enum DeviceTypeV1ApiDTO
    {
        /// <summary>
        /// Unknown
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// Physical
        /// </summary>
        Physical = 1,

        /// <summary>
        /// Virtual
        /// </summary>
        Virtual = 2,
    }
}
