using Newtonsoft.Json;
using SyncServer.Contracts.Interfaces;

namespace TalviRex.Helpers.Services;

/// <summary>
/// JSON (Newtonsoft) for cached app data and for changes exchanged with the sync server.
/// </summary>
public class SerializationService : ISerializationService
{
    public T Deserialize<T>(string json) => JsonConvert.DeserializeObject<T>(json);

    public string SerializeChanges(object changes) => JsonConvert.SerializeObject(changes);

    public TChanges DeserializeChanges<TChanges>(string serializedChanges) where TChanges : class
        => JsonConvert.DeserializeObject<TChanges>(serializedChanges);

    public object DeserializeChanges(string serializedChanges, Type type)
        => JsonConvert.DeserializeObject(serializedChanges, type);
}
