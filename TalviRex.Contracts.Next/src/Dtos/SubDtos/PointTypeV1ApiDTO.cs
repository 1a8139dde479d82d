using System.ComponentModel;

namespace TalviRex.Contracts.Next.Dtos.SubDtos
{
    /// <summary>
    /// Point type version 1
    /// </summary>
    public enum PointTypeV1ApiDTO
    {
        /// <summary>
        /// gehört
        /// </summary>
        [Description("gehört")]
        Answered = 1,

        /// <summary>
        /// vertäubt
        /// </summary>
        [Description("vertäubt")]
        Masked = 2,

        /// <summary>
        /// nicht gehört
        /// </summary>
        [Description("nicht gehört")]
        NotAnswered = 3,

        /// <summary>
        /// nicht gehört und vertäubt
        /// </summary>
        [Description("nicht gehört und vertäubt")]
        NotAnsweredAndMasked = 4,

        /// <summary>
        /// Nicht messbar
        /// </summary>
        [Description("Nicht messbar")]
        NotMeasurable = 5,

        /// <summary>
        /// Nicht messbar und vertäubt
        /// </summary>
        [Description("Nicht messbar und vertäubt")]
        NotMeasurableAndMasked = 6,
    }
}
