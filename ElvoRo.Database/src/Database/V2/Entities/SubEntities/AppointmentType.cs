/*
 * Enums for appointment kind, audiogram conduction type and audiogram side, with German display
 * labels; zero is None, AirConduction or Left, so unset values fall back to those.
 */
namespace ElvoRo.Database.V2.Entities.SubEntities;

public enum AppointmentType
{
    None = 0,
    MeinTerminOnline = 1,
    Termin24Asego = 2
}

public enum AudiogramType
{
    [System.ComponentModel.Description(@"Luftleitung")]
    AirConduction = 0,
    [System.ComponentModel.Description(@"Knochenleitung")]
    BoneConduction = 1
}

public enum AudiogrammSide
{
    [System.ComponentModel.Description(@"Links")]
    Left = 0,
    [System.ComponentModel.Description(@"Rechts")]
    Right = 1
}
