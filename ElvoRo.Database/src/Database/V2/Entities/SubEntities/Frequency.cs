namespace ElvoRo.Database.V2.Entities.SubEntities;

/// <summary>
/// Messwert einer einzelnen Frequenz eines Hörtests
/// </summary>
public class Frequency
{
    /// <summary>
    /// Gemessener Pegel in dB
    /// </summary>
    public int dB { get; set; }

    /// <summary>
    /// Art des Messpunkts
    /// </summary>
    public PointType PointType { get; set; }
}
