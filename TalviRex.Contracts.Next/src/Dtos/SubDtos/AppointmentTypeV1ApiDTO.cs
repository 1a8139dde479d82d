namespace TalviRex.Contracts.Next.Dtos.SubDtos
{
    /// <summary>
    /// Appointment type version 1
    /// </summary>
    public enum AppointmentTypeV1ApiDTO
    {
        /// <summary>
        /// None
        /// </summary>
        None = 0,

        /// <summary>
        /// MeinTerminOnline
        /// </summary>
        MeinTerminOnline = 1,

        /// <summary>
        /// Termin24Asego
        /// </summary>
        Termin24Asego = 2,
    }
}
