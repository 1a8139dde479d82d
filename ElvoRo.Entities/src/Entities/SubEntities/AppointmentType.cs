/*
 * Appointment kinds, with None = 0 as the default value.
 */
namespace ElvoRo.Entities.SubEntities
{
    public enum AppointmentType
    {
        None = 0,
        MeinTerminOnline = 1,
        Termin24Asego = 2
    }
}
