using System.ComponentModel;

namespace TalviRex.Contracts.Next.Dtos.SubDtos
{
    /// <summary>
    /// Product type version 1
    /// </summary>
    public enum ProductTypeV1ApiDTO
    {
        /// <summary>
        /// Glasses
        /// </summary>
        [Description("Brille")]
        Glasses = 1,

        /// <summary>
        /// Contact lens
        /// </summary>
        [Description("Kontaktlinsen")]
        ContactLens = 2,

        /// <summary>
        /// Hearing system
        /// </summary>
        [Description("Hörgerät")]
        HearingSystem = 3,
    }
}
