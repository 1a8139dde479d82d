namespace ElvoRo.Database.V2.Entities.SubEntities;

/// <summary>
/// Subentität zur Angabe einer Adresse.
/// </summary>
public class Address
{
    /// <summary>
    /// Straße und Hausnummer der Adresse.
    /// </summary>
    public string StreetAndNo { get; set; }

    /// <summary>
    /// Ort der Adresse einer Person.
    /// </summary>
    public string City { get; set; }

    /// <summary>
    /// Postleitzahl der Adresse einer Person.
    /// </summary>
    public string Zip { get; set; }

    /// <summary>
    /// Länder
    /// </summary>
    public string Country { get; set; }
}
