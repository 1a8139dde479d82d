namespace ElvoRo.Database.V2.Entities;

using System;

using ElvoRo.Database.V2.Entities.SubEntities;

/// <summary>
/// Wartungsplan (Servicemodul)
/// </summary>
public class ServiceplanEntityV2 : EntityBaseV2
{
    /// <summary>
    /// Der eindeutige Schlüssel eines Termins
    /// </summary>
    public Guid? AppointmentId { get; set; }

    /// <summary>
    /// Start and End are both stored in UTC kind.
    /// </summary>
    private DateTime _start;
    /// <summary>
    /// Beginn
    /// </summary>
    public DateTime Start
    {
        get => FixDateTimeKindService.TrySpecifyUtcKind(_start);
        set => _start = FixDateTimeKindService.TrySpecifyUtcKind(value);
    }

    /// <summary>
    /// The shown code does not check that End comes after Start.
    /// </summary>
    private DateTime _end;
    /// <summary>
    /// Ende
    /// </summary>
    public DateTime End
    {
        get => FixDateTimeKindService.TrySpecifyUtcKind(_end);
        set => _end = FixDateTimeKindService.TrySpecifyUtcKind(value);
    }

    /// <summary>
    /// DoneDate stays null until the maintenance appointment has been completed.
    /// </summary>
    private DateTime? _doneDate;
    /// <summary>
    /// Datum an dem der Wartungstermin erledigt wurde
    /// </summary>
    public DateTime? DoneDate
    {
        get => FixDateTimeKindService.TrySpecifyUtcKind(_doneDate);
        set => _doneDate = FixDateTimeKindService.TrySpecifyUtcKind(value);
    }

    /// <summary>
    /// Anzeige des Zeitraums (Text)
    /// </summary>
    public string PeriodDescription { get; set; }

    /// <summary>
    /// Kategorie des Eintrags. Als Titel möglich.
    /// </summary>
    public string Category { get; set; }

    /// <summary>
    /// Titel
    /// </summary>
    public string Title { get; set; }

    /// <summary>
    /// Beschreibung
    /// </summary>
    public string Description { get; set; }

    /// <summary>
    /// Dauer (als IS8601)
    /// </summary>
    public string Duration { get; set; }

    /// <summary>
    /// Kommentar zum Status
    /// </summary>
    public string StateComment { get; set; }

    /// <summary>
    /// Farbe des Status
    /// </summary>
    public string StateColor { get; set; }

    /// <summary>
    /// Verlinkung zur Seite „Terminvereinbarung“
    /// </summary>
    public string MakeAppointmentUrl { get; set; }

    /// <summary>
    /// AppointmentType classifies the entry, while AppointmentId may be null when no appointment is
    /// linked.
    /// </summary>
    public AppointmentType AppointmentType { get; set; }
}
