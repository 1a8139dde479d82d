using System;

namespace TalviRex.Contracts.Next.Dtos.SubDtos
{
    /// <summary>
    /// Version 1
    /// </summary>
    public enum ImageTypeV1ApiDTO
    {
        /// <summary>
        /// Svg
        /// </summary>
        Svg = 1,

        /// <summary>
        /// Png
        /// </summary>
        Png = 2,
    }
}
