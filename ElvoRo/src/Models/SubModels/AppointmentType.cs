/*
 * Appointment source kinds; None is zero, the default when unset.
 */
namespace ElvoRo.Models.SubModels;

public enum AppointmentType
{
    None = 0,
    MeinTerminOnline = 1,
    Termin24Asego = 2
}
