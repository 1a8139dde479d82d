namespace TalviRex.Contracts.Next.Dtos.SubDtos
{
    /// <summary>
    /// Device plateform version 1
    /// </summary>
    public enum DevicePlateformV1ApiDTO
    {
        /// <summary>
        /// Unknown
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// Android
        /// </summary>
        Android = 1,

        /// <summary>
        /// iOs
        /// </summary>
        iOS = 2,
    }
}
