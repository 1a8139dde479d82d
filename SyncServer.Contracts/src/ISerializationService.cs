/*
 * Contract for turning change objects into strings and back, either to a generic reference type or
 * a runtime Type.
 */
using System;

namespace SyncServer.Contracts.Interfaces
{
    public interface ISerializationService
    {
        string SerializeChanges(object changes);
        TChanges DeserializeChanges<TChanges>(string serializedChanges) where TChanges : class;
        object DeserializeChanges(string serializedChanges, Type type);
    }
}
