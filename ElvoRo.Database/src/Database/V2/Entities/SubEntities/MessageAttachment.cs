namespace ElvoRo.Database.V2.Entities.SubEntities;

using System;

/// <summary>
/// Datenmodell zur Speicherung von Anhängen einer Nachricht
/// </summary>
public class MessageAttachment
{
    /// <summary>
    /// Allgemeine Id des Anhangs.
    /// </summary>
    public Guid Id { get; set; }

    /// <summary>
    /// Falls sich dieser Anhang auf die Entität DocumentMetadataEntity bezieht, soll diese Id auf die entsprechende ID in DocumentMetadataEntity referenzieren
    /// und nicht auf die eigene Id.
    /// </summary>
    public Guid AttachmentId { get; set; }

    /// <summary>
    /// Name des Anhangs.
    /// </summary>
    public string Name { get; set; }
}
