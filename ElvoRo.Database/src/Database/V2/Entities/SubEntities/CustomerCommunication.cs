namespace ElvoRo.Database.V2.Entities.SubEntities;

/// <summary>
/// Subentität, welches die Kommunikation eines Kunden darstellt (Telefonnummer, Email, etc.).
/// </summary>
public class CustomerCommunication
{
    /// <summary>
    /// Telefonnummer privat.
    /// </summary>
    public string TelephoneHome { get; set; }

    /// <summary>
    /// Telefonnummer arbeit.
    /// </summary>
    public string TelephoneWork { get; set; }

    /// <summary>
    /// Telefonnummer Mobil.
    /// </summary>
    public string TelephoneMobile { get; set; }

    /// <summary>
    /// E-Mail-Adresse des Kunden.
    /// </summary>
    public string Email { get; set; }
}
