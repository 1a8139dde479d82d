/*
 * Feature codes: two obsolete members use 1000 and 1001, the current ones run without gaps from
 * 2000 to 2009.
 */
namespace ElvoRo.Models.SubModels;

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
    Dokumente = 2009,
}
