/*
 * Feature codes: the 1000 range is marked obsolete, so any use warns at compile time, while the
 * 2000 range holds current features with explicit, fixed numbers.
 */
namespace ElvoRo.Database.V2.Entities.SubEntities;

public enum AvailableFeature
{
    [Obsolete("Wird nicht mehr benutzt")]
    Hoerakustik = 1000,
    [Obsolete("Wird nicht mehr benutzt")]
    Optik = 1001,

    Fernbedienung = 2000,
    Serviceheft = 2001,
    Auftraege = 2002,
    Brillen = 2003,
    Kontaktlinsen = 2004,
    HNOArzt = 2005,
    Augenarzt = 2006,
    Hoervermoegen = 2007,
    Hoersysteme = 2008,
    Dokumente = 2009
}
