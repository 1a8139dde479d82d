// Replacement for the shop's backend: its data, in memory. Records are kept as the JSON the
// clients send (so any DTO of a kind maps onto them), with the time of their last change and a
// deletion mark, from which every customer sync is computed.
using Newtonsoft.Json.Linq;

namespace TalviRexServer;

public sealed class Record(Guid id, Guid? customerId, JObject data)
{
    public Guid Id { get; } = id;

    public Guid? CustomerId { get; set; } = customerId;

    public JObject Data { get; set; } = data;

    public DateTime ChangedAt { get; set; } = DateTime.UtcNow;

    public bool Deleted { get; set; }

    /// <summary>
    /// The customer's device that made the last change; its own sync does not send it back.
    /// </summary>
    public Guid? ChangedByDevice { get; set; }
}

/// <summary>
/// Who a bearer token was issued to: a customer's device, or a branch (both null).
/// </summary>
public readonly record struct Session(Guid? CustomerId, Guid? DeviceId);

public sealed class CustomerAccount
{
    public required Guid CustomerId { get; init; }

    public required string RegistrationToken { get; set; }

    public required string Pin { get; set; }

    public bool Deactivated { get; set; }

    /// <summary>
    /// The customer's token at the V1 sync server, accepted too once a migration brought the
    /// customer over.
    /// </summary>
    public string? V1RegistrationToken { get; set; }
}

public sealed class ShopStore
{
    private readonly Dictionary<string, Dictionary<Guid, Record>> _kinds = [];

    public object Lock { get; } = new();

    public Dictionary<Guid, CustomerAccount> Accounts { get; } = [];

    public Dictionary<Guid, byte[]> Files { get; } = [];

    /// <summary>
    /// Bearer token to the session it opened.
    /// </summary>
    public Dictionary<string, Session> Sessions { get; } = [];

    public JObject EnterpriseCustomizing { get; set; } = new();

    public List<int> AvailableFeatures { get; set; } = [];

    public int MigrationState { get; set; }

    public Guid MigrationId { get; set; }

    /// <summary>
    /// Branch id to the state of its migration from V1 (what a V1 phone of the branch is told).
    /// </summary>
    public Dictionary<Guid, int> BranchMigrationStates { get; } = [];

    /// <summary>
    /// The app's version in the store stand-in (--store-version); none: the store page is not found.
    /// </summary>
    public string? StoreVersion { get; set; }

    public Dictionary<Guid, Record> Kind(string kind)
    {
        if (!_kinds.TryGetValue(kind, out var records))
        {
            _kinds[kind] = records = [];
        }
        return records;
    }

    /// <summary>
    /// Adds or replaces a record; a change brings it back if it was deleted.
    /// </summary>
    public Record Put(string kind, Guid id, Guid? customerId, JObject data, Guid? byDevice = null)
    {
        data["Id"] = id;
        var records = Kind(kind);
        if (records.TryGetValue(id, out var record))
        {
            record.Data.Merge(data, new JsonMergeSettings { MergeArrayHandling = MergeArrayHandling.Replace });
            record.CustomerId = customerId ?? record.CustomerId;
            record.Deleted = false;
            record.ChangedAt = DateTime.UtcNow;
            record.ChangedByDevice = byDevice;
            return record;
        }
        return records[id] = new Record(id, customerId, data) { ChangedByDevice = byDevice };
    }

    public bool Delete(string kind, Guid id)
    {
        if (!Kind(kind).TryGetValue(id, out var record) || record.Deleted) return false;
        record.Deleted = true;
        record.ChangedAt = DateTime.UtcNow;
        record.ChangedByDevice = null;
        return true;
    }

    public string OpenBranchSession()
    {
        var token = Guid.NewGuid().ToString("N");
        lock (Lock) Sessions[token] = new Session(null, null);
        return token;
    }
}
