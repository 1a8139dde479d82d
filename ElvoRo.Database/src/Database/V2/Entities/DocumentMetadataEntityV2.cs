using ElvoRo.Database.V2.LocalObjects;
using ElvoRo.Lib.Common;

namespace ElvoRo.Database.V2.Entities;

/// <summary>
/// Represents the metadata entity for a document in the database.
/// </summary>
public class DocumentMetadataEntityV2
{
    /// <summary>
    /// The unique identifier of the document metadata.
    /// </summary>
    public Guid Id { get; set; } = Guid.NewGuid();

    /// <summary>
    /// The date and time until which the document is available.
    /// </summary>
    public DateTime? AvailableUntil { get; set; }

    /// <summary>
    /// The category of the document.
    /// </summary>
    public string? Category { get; set; }

    /// <summary>
    /// The description of the document.
    /// </summary>
    public string? Description { get; set; }

    /// <summary>
    /// The file extension of the document.
    /// </summary>
    public string Extension { get; set; } = null!;

    /// <summary>
    /// The date of the file.
    /// </summary>
    public DateTime? FileDate { get; set; }

    /// <summary>
    /// Indicates whether the document is marked for deletion.
    /// </summary>
    public bool IsDeleted { get; set; }

    /// <summary>
    /// The name of the document.
    /// </summary>
    public string Name { get; set; } = null!;

    /// <summary>
    /// A flag indicating whether the entity should be synced to the server.
    /// </summary>
    public bool ShouldSync { get; set; }

    /// <summary>
    /// The size of the document in bytes.
    /// </summary>
    public long? Size { get; set; }

    /// <summary>
    /// Indicates when this entity was synced from the server.
    /// </summary>
    public DateTime UpdatedFromServerAt { get; set; } = DbHelpers.AccountLocked;

    /// <summary>
    /// The reference ID associated with the document.
    /// </summary>
    public Guid ReferenceId { get; set; } = Guid.Empty;

    /// <summary>
    /// The reference type associated with the document.
    /// </summary>
    public int ReferenceType { get; set; }

    /// <summary>
    /// The date and time when the file was added.
    /// </summary>
    public DateTime? UploadAt { get; set; }

    /// <summary>
    /// The computed file path of the document, based on the ID and the extension.
    /// </summary>
    public string Path => $"{Id}.{Extension}";
}
