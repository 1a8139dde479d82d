namespace TalviRex.Contracts.Next.Dtos.SubDtos
{
    /// <summary>
    /// Log type version 1
    /// </summary>
    public enum LogTypeV1ApiDTO
    {
        /// <summary>
        /// Info
        /// </summary>
        Info = 0,

        /// <summary>
        /// Warning
        /// </summary>
        Warning = 1,

        /// <summary>
        /// Error
        /// </summary>
        Error = 2,
    }
}
