using System.ComponentModel;

namespace TalviRex.Contracts.Next.Dtos.SubDtos
{
    /// <summary>
    /// RecipientType
    /// </summary>
    public enum RecipientTypeV1ApiDTO
    {
        /// <summary>
        /// Customer
        /// </summary>
        [Description("Kunde")]
        Customer = 0,

        /// <summary>
        /// Branch
        /// </summary>
        [Description("Filiale")]
        Branch = 1,
    }
}
