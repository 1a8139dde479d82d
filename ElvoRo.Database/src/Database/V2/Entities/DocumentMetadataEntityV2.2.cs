/*
 * Describes a stored document by metadata only: a reference to the record it belongs to, a
 * category, name, description, extension and size, and three optional dates. Each of those dates
 * passes through FixDateTimeKindService.TrySpecifyUtcKind on both read and write.
 */
namespace ElvoRo.Database.V2.Entities;

using ElvoRo.Database.V2.Entities.SubEntities;
using System;

public class DocumentMetadataEntityV2 : EntityBaseV2
{
    /// <summary>
    /// ReferenceId is read together with ReferenceType; the two values together identify the
    /// referenced record.
    /// </summary>
    public Guid ReferenceId { get; set; }

    public ReferenceType ReferenceType { get; set; }

    public string Category { get; set; }

    public string Name { get; set; }

    public string Description { get; set; }

    public string Extension { get; set; }

    /// <summary>
    /// Size is nullable, so an unknown size is null rather than 0.
    /// </summary>
    public long? Size { get; set; }

    private DateTime? _uploadAt;
    public DateTime? UploadAt
    {
        get => FixDateTimeKindService.TrySpecifyUtcKind(_uploadAt);
        set => _uploadAt = FixDateTimeKindService.TrySpecifyUtcKind(value);
    }

    private DateTime? _fileDate;
    public DateTime? FileDate
    {
        get => FixDateTimeKindService.TrySpecifyUtcKind(_fileDate);
        set => _fileDate = FixDateTimeKindService.TrySpecifyUtcKind(value);
    }

    private DateTime? _availableUntil;
    public DateTime? AvailableUntil
    {
        get => FixDateTimeKindService.TrySpecifyUtcKind(_availableUntil);
        set => _availableUntil = FixDateTimeKindService.TrySpecifyUtcKind(value);
    }
}
