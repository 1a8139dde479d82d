using System.ComponentModel;

namespace TalviRex.Contracts.Next.Dtos.SubDtos
{
    /// <summary>
    /// Audiogram user side version 1
    /// </summary>
    public enum AudiogrammSideV1ApiDTO
    {
        /// <summary>
        /// Linkes Ohr
        /// </summary>
        [Description("Links")]
        Left = 0,

        /// <summary>
        /// Rechtes Ohr
        /// </summary>
        [Description("Rechts")]
        Right = 1,
    }
}
