using Common.Interfaces;

namespace SyncServer.Contracts.Interfaces;

/// <summary>
/// Fetches single items (branch, doctor, enterprise) from the sync server into the database;
/// errors are added to the given list, not thrown.
/// </summary>
public interface IItemSynchronisationService
{
    Task GetItemsFromServerAsync<TItem>(IUnitOfWork unitOfWork, Dictionary<Guid, string> lastSyncTimes, Guid? itemId, List<Exception> exceptions)
        where TItem : class, IEntityBase;
}
