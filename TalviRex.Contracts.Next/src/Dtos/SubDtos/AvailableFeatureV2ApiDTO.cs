using System;

namespace TalviRex.Contracts.Next.Dtos.SubDtos
{
    /// <summary>
    /// Available features version 2
    /// </summary>
    public enum AvailableFeatureV2ApiDTO
    {
        /// <summary>
        /// Hoerakustik
        /// </summary>
        [Obsolete("Wird nicht mehr benutzt")]
        Hoerakustik = 1000,

        /// <summary>
        /// Optik
        /// </summary>
        [Obsolete("Wird nicht mehr benutzt")]
        Optik = 1001,

        /// <summary>
        /// Fernbedienung
        /// </summary>
        Fernbedienung = 2000,

        /// <summary>
        /// Servicehefte
        /// </summary>
        Serviceheft = 2001,

        /// <summary>
        /// Auftraege
        /// </summary>
        Auftraege = 2002,

        /// <summary>
        /// Brillen
        /// </summary>
        Brillen = 2003,

        /// <summary>
        /// Kontaktlinsen
        /// </summary>
        Kontaktlinsen = 2004,

        /// <summary>
        /// HNO-Arzt
        /// </summary>
        HNOArzt = 2005,

        /// <summary>
        /// Augenarzt
        /// </summary>
        Augenarzt = 2006,

        /// <summary>
        /// Hoervermögen
        /// </summary>
        Hoervermoegen = 2007,

        /// <summary>
        /// Hoersysteme
        /// </summary>
        Hoersysteme = 2008,

        /// <summary>
        /// Dokumente
        /// </summary>
        Dokumente = 2009,
    }
}
