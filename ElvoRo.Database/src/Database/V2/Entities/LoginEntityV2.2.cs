namespace ElvoRo.Database.V2.Entities;

/// <summary>
/// Dieses Entity wird für den initialen Login verwendet.
/// </summary>
public class LoginEntityV2 : EntityBaseV2
{
    /// <summary>
    /// The PIN is used for the first login.
    /// </summary>
    public string Pin { get; set; }
}
