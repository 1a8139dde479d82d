using SyncServer.Contracts.Interfaces;

namespace SyncServer.Contracts.Dtos;

/// <summary>
/// One change of a model as it travels: the model's id and type name beside the event, the change
/// itself encrypted for the model's readers (ChangeEncryption).
/// </summary>
public class UpdateEvent : IUpdateEvent<string>
{
    public Guid Id { get; set; }

    public Guid StreamId { get; set; }

    public Guid SessionId { get; set; }

    public DateTime CreatedAt { get; set; }

    public DateTime? SynchronizedAt { get; set; }

    public Guid UserId { get; set; }

    public Guid DeviceId { get; set; }

    public Guid ModelId { get; set; }

    public string ModelType { get; set; }

    public string Change { get; set; }

    public long ServerIndex { get; set; }

    public int ClientIndex { get; set; }
}
