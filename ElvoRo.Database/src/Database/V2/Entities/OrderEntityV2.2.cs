namespace ElvoRo.Database.V2.Entities;

using System;

/// <summary>
/// Bestellung
/// </summary>
public class OrderEntityV2 : EntityBaseV2
{
    /// <summary>
    /// Gibt die Bezeichnung der Bestellung aus.
    /// </summary>
    public string Title { get; set; }

    /// <summary>
    /// Gibt die Beschreibung der Bestellung aus.
    /// </summary>
    public string Description { get; set; }

    /// <summary>
    /// Gibt die Bestellnummer aus.
    /// </summary>
    public string OrderNumber { get; set; }

    /// <summary>
    /// Gibt das Erstelldatum einer Bestellung aus.
    /// </summary>
    private DateTime _createdAt;
    /// <summary>
    /// CreatedAt is non-nullable; its private field is declared above the property with the
    /// summary.
    /// </summary>
    public DateTime CreatedAt
    {
        get => FixDateTimeKindService.TrySpecifyUtcKind(_createdAt);
        set => _createdAt = FixDateTimeKindService.TrySpecifyUtcKind(value);
    }

    /// <summary>
    /// Gibt an, ob die Bestellung als abgeschlossen gilt.
    /// </summary>
    public bool IsCompleted { get; set; }

    /// <summary>
    /// Gibt den Text des Status aus.
    /// </summary>
    public string StatusText { get; set; }

    /// <summary>
    /// Gibt eine Statusnotiz aus.
    /// </summary>
    public string StatusNote { get; set; }

    /// <summary>
    /// StatusDate is nullable, so an order may have a status without a date.
    /// </summary>
    private DateTime? _statusDate;
    /// <summary>
    /// Gibt ein Datum zum besagten Status aus.
    /// </summary>
    public DateTime? StatusDate
    {
        get => FixDateTimeKindService.TrySpecifyUtcKind(_statusDate);
        set => _statusDate = FixDateTimeKindService.TrySpecifyUtcKind(value);
    }

    /// <summary>
    /// Gibt das Symbol des Staus aus.
    /// </summary>
    public int? StatusIcon { get; set; }
}
