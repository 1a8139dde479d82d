namespace ElvoRo.Database.V2.Entities.SubEntities;

/// <summary>
/// Subentität, welches die Kommunikation eines Unternehmens oder einer Praxis darstellt.
/// </summary>
public class EnterpriseCommunication
{
    /// <summary>
    /// Telefonnummer.
    /// </summary>
    public string Telephone { get; set; }

    /// <summary>
    /// E-Mail-Adresse des Unternehmens.
    /// </summary>
    public string Email { get; set; }

    /// <summary>
    /// Url des Unternehmen.
    /// </summary>
    public string Url { get; set; }
}
