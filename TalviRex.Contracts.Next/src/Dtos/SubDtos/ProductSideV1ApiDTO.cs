using System.ComponentModel;

namespace TalviRex.Contracts.Next.Dtos.SubDtos
{
    /// <summary>
    /// Product side version 1
    /// </summary>
    public enum ProductSideV1ApiDTO
    {
        /// <summary>
        /// LEFT
        /// </summary>
        [Description("LINKS")]
        Left = 0,

        /// <summary>
        /// RIGHT
        /// </summary>
        [Description("RECHTS")]
        Right = 1,
    }
}
