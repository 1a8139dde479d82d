// Replacement for the V1 sync server: its data, kept in memory.
using System.Text;
using System.Text.Json.Nodes;
using SyncServer.Contracts.Dtos;
using SyncServer.Contracts.Models;
using SyncServer.Contracts.Services;

namespace SyncServerStandIn;

public sealed class SyncUser
{
    public Guid Id { get; init; }

    public string Name { get; init; } = string.Empty;

    public string RegistrationToken { get; init; } = string.Empty;

    public PublicKey PublicKey { get; init; } = new();

    public bool Deactivated { get; set; }
}

/// <summary>
/// Users with their keys, devices, key containers, streams and models with the users that may read
/// them, the models' updates in server order, the shop's items and the open sessions. Callers
/// lock Lock.
/// </summary>
public sealed class SyncStore
{
    public object Lock { get; } = new();

    public Dictionary<Guid, SyncUser> Users { get; } = [];

    public Dictionary<string, string> KeyContainers { get; } = [];

    public Dictionary<Guid, Device> Devices { get; } = [];

    /// <summary>
    /// Stream or model id to the users that may read it (a model without its own roles has its
    /// stream's).
    /// </summary>
    public Dictionary<Guid, HashSet<Guid>> Readers { get; } = [];

    public Dictionary<Guid, Guid> ModelStreams { get; } = [];

    public List<UpdateEvent> Events { get; } = [];

    /// <summary>
    /// Item type name and id to the item's JSON.
    /// </summary>
    public Dictionary<(string Type, Guid Id), JsonNode> Items { get; } = [];

    /// <summary>
    /// Session token to user id.
    /// </summary>
    public Dictionary<string, Guid> Sessions { get; } = [];

    /// <summary>
    /// The shop: it reads every customer's stream and writes their models.
    /// </summary>
    public SyncUser Shop { get; }

    public RsaKeys ShopKeys { get; }

    private readonly RsaEncryptionService _rsa = new();
    private readonly ChangeEncryption _changeEncryption;

    public SyncStore()
    {
        _changeEncryption = new ChangeEncryption(_rsa, new AesEncryptionService());
        ShopKeys = _rsa.GenerateRsaKeys();
        Shop = AddUser(Guid.NewGuid(), "Filiale", Guid.NewGuid().ToString("N"), ShopKeys.PublicKey);
    }

    public SyncUser AddUser(Guid id, string name, string registrationToken, string publicKey)
    {
        var user = new SyncUser
        {
            Id = id, Name = name, RegistrationToken = registrationToken,
            PublicKey = new PublicKey { Id = Guid.NewGuid(), UserId = id, Key = publicKey },
        };
        return Users[id] = user;
    }

    /// <summary>
    /// A customer as the shop makes one: a user with new RSA keys, the key container (the keys
    /// encrypted with the PIN) under the registration token, and a stream (the customer's id) the
    /// customer and the shop read. Returns the V1 QR code text.
    /// </summary>
    public string AddCustomer(Guid customerId, string name, string registrationToken, string pin)
    {
        var keys = _rsa.GenerateRsaKeys();
        AddUser(customerId, name, registrationToken, keys.PublicKey);
        KeyContainers[registrationToken] = new SimpleEncryptionService().Encrypt(System.Text.Json.JsonSerializer.Serialize(keys), pin);
        Readers[customerId] = [customerId, Shop.Id];
        return "ipnqrcode" + Convert.ToBase64String(Encoding.UTF8.GetBytes(registrationToken));
    }

    public HashSet<Guid> ReadersOf(Guid modelId)
        => Readers.TryGetValue(modelId, out var readers) ? readers
            : ModelStreams.TryGetValue(modelId, out var stream) && Readers.TryGetValue(stream, out var streamReaders) ? streamReaders : [];

    /// <summary>
    /// Appends an update and gives it the next server index.
    /// </summary>
    public long Append(UpdateEvent update)
    {
        ModelStreams.TryAdd(update.ModelId, update.StreamId);
        update.ServerIndex = Events.Count + 1;
        update.SynchronizedAt = DateTime.UtcNow;
        Events.Add(update);
        return update.ServerIndex;
    }

    /// <summary>
    /// The shop changes a model of a customer's stream: the model's JSON, encrypted for its readers.
    /// </summary>
    public long Push(Guid streamId, Guid modelId, string modelType, string json)
    {
        ModelStreams.TryAdd(modelId, streamId);
        var readers = ReadersOf(modelId).Select(x => Users[x].PublicKey);
        return Append(new UpdateEvent
        {
            Id = Guid.NewGuid(), StreamId = streamId, SessionId = Guid.NewGuid(), CreatedAt = DateTime.UtcNow, UserId = Shop.Id,
            ModelId = modelId, ModelType = modelType, Change = _changeEncryption.Encrypt(json, readers),
        });
    }

    /// <summary>
    /// What the shop reads of a model's update.
    /// </summary>
    public string ReadAsShop(UpdateEvent update) => _changeEncryption.Decrypt(update.Change, Shop.Id, ShopKeys.PrivateKey);
}
