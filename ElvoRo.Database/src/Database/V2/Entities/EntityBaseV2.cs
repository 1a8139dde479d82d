namespace ElvoRo.Database.V2.Entities;

using System;
using Common.Interfaces;

/// <summary>
/// Die Basisklasse für jeden Datentyp.
/// </summary>
public abstract class EntityBaseV2 : IEntityBase
{
    /// <summary>
    /// Der unique Key des Datensatzes.
    /// </summary>
    public Guid Id { get; set; }

    /// <summary>
    /// Gibt Auskunft darüber, ob dieser Datensatz gelöscht wurde.
    /// </summary>
    public bool IsDeleted { get; set; }

    /// <summary>
    /// Gibt Auskunft darüber, ob dieser Datensatz synchronisiert werden muss.
    /// </summary>
    public bool ShouldSync { get; set; }

    /// <summary>
    /// The field is not read directly; every access goes through the property so the UTC kind is
    /// applied on both get and set.
    /// </summary>
    private DateTime _updatedFromServerAt;
    /// <summary>
    /// Gibt Auskunft darüber, zu welchem Zeitpunkt dieser Datensatz vom Server aktualisiert wurde.
    /// </summary>
    public DateTime UpdatedFromServerAt
    {
        // Normalising on get as well covers values that were loaded without going through the
        // setter.
        get => FixDateTimeKindService.TrySpecifyUtcKind(_updatedFromServerAt);
        set => _updatedFromServerAt = FixDateTimeKindService.TrySpecifyUtcKind(value);
    }
}
