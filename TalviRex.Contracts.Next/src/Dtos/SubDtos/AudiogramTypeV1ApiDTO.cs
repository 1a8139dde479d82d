using System.ComponentModel;

namespace TalviRex.Contracts.Next.Dtos.SubDtos
{
    /// <summary>
    /// Audiogram type version 1
    /// </summary>
    public enum AudiogramTypeV1ApiDTO
    {
        /// <summary>
        /// AirConduction
        /// </summary>
        [Description("Luftleitung")]
        AirConduction = 0,

        /// <summary>
        /// BoneConduction
        /// </summary>
        [Description("Knochenleitung")]
        BoneConduction = 1,
    }
}
