using System.ComponentModel;

namespace TalviRex.Contracts.Next.Dtos.SubDtos
{
    /// <summary>
    /// Doctor type for customer
    /// </summary>
    public enum DoctorTypeV1ApiDTO
    {
        /// <summary>
        /// Special for EarDoctor
        /// </summary>
        [Description("HNO Arzt")]
        EarDoctor = 0,

        /// <summary>
        /// Special for EyeDoctor
        /// </summary>
        [Description("Augenarzt")]
        EyeDoctor = 1,
    }
}
