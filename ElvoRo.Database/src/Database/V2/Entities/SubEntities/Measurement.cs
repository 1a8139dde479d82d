namespace ElvoRo.Database.V2.Entities.SubEntities;

using System;

/// <summary>
/// Datenmodell für die Messung eines Hörtests
/// </summary>
public class Measurement
{
    /// <summary>
    /// Eigene ID dieses Measurements
    /// </summary>
    public Guid Id { get; set; }

    /// <summary>
    /// Seite (links/rechts)
    /// </summary>
    public AudiogrammSide Side { get; set; }

    /// <summary>
    /// Luftleitung oder Knochenleitung
    /// </summary>
    public AudiogramType Type { get; set; }

    /// <summary>
    /// Messwert bei 125Hz
    /// </summary>
    public Frequency Hz125 { get; set; }

    /// <summary>
    /// Messwert bei 250Hz
    /// </summary>
    public Frequency Hz250 { get; set; }

    /// <summary>
    /// Messwert bei 500Hz
    /// </summary>
    public Frequency Hz500 { get; set; }

    /// <summary>
    /// Messwert bei 750Hz
    /// </summary>
    public Frequency Hz750 { get; set; }

    /// <summary>
    /// Messwert bei 1000Hz
    /// </summary>
    public Frequency Hz1000 { get; set; }

    /// <summary>
    /// Messwert bei 1500Hz
    /// </summary>
    public Frequency Hz1500 { get; set; }

    /// <summary>
    /// Messwert bei 2000Hz
    /// </summary>
    public Frequency Hz2000 { get; set; }

    /// <summary>
    /// Messwert bei 3000Hz
    /// </summary>
    public Frequency Hz3000 { get; set; }

    /// <summary>
    /// Messwert bei 4000Hz
    /// </summary>
    public Frequency Hz4000 { get; set; }

    /// <summary>
    /// Messwert bei 6000Hz
    /// </summary>
    public Frequency Hz6000 { get; set; }

    /// <summary>
    /// Messwert bei 8000Hz
    /// </summary>
    public Frequency Hz8000 { get; set; }

    /// <summary>
    /// Messwert bei 12000Hz
    /// </summary>
    public Frequency Hz12000 { get; set; }
}
