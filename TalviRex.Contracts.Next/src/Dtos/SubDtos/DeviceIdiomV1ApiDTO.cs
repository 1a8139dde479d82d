namespace TalviRex.Contracts.Next.Dtos.SubDtos
{
    /// <summary>
    /// Device Idiom version 1
    /// </summary>
    public enum DeviceIdiomV1ApiDTO
    {
        /// <summary>
        /// Not defined
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// Phone 
        /// </summary>
        Phone = 1,

        /// <summary>
        /// Tablet / iPad
        /// </summary>
        Tablet = 2,
    }
}
