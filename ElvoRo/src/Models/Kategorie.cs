namespace ElvoRo.Models;

/// <summary>
/// Flags enum: Alle is zero, so it cannot be tested with HasFlag.
/// </summary>
[Flags]
public enum Kategorie
{
    Alle = 0, 
    Kinderhörzentrum = 1,
    TerzoZentrum = 2, 
    /// <summary>
    /// Values are powers of two so categories can be combined, for example 1 | 4 = 5.
    /// </summary>
    RaumOWL = 4
}
