namespace ElvoRo.Database.V2.Entities.SubEntities;

using System;
using System.ComponentModel.DataAnnotations;

/// <summary>
/// Subentität, welches die ÖffnungsZeiten einer Branch/Geschäftsstelle darstellt.
/// </summary>
public class OpeningHours 
{
    /// <summary>
    /// From and To are 24-hour "HH:mm" strings checked by the pattern: hours 00-23, minutes 00-59,
    /// e.g. "08:30" or "23:59"; "24:00" and "8:30" are rejected.
    /// </summary>
    public Guid Id { get; set; }

    /// <summary>
    /// Tag der Woche 
    /// </summary>
    public DayOfWeek DayOfWeek { get; set; }

    /// <summary>
    /// Zeit von für die Öffnung  
    /// </summary>
    [RegularExpression("^([0-1][0-9]|2[0-3]):[0-5][0-9]$")]
    public string From { get; set; }

    /// <summary>
    /// Zeit von für die Schließung 
    /// </summary>
    [RegularExpression("^([0-1][0-9]|2[0-3]):[0-5][0-9]$")]
    public string To { get; set; }
}
