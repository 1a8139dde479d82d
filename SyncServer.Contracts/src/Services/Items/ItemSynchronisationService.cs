using Common.Interfaces;
using SyncServer.Contracts.Interfaces;
using SyncServer.Contracts.Services.Models;

namespace SyncServer.Contracts.Services.Items;

/// <summary>
/// Fetches single items of the shop (branch, doctor, enterprise) by id; each replaces the stored
/// one. Items are not encrypted: they are the shop's, not the customer's.
/// </summary>
public class ItemSynchronisationService(IItemRestClient itemRestClient, ISerializationService serializationService) : IItemSynchronisationService
{
    public async Task GetItemsFromServerAsync<TItem>(IUnitOfWork unitOfWork, Dictionary<Guid, string> lastSyncTimes, Guid? itemId, List<Exception> exceptions)
        where TItem : class, IEntityBase
    {
        try
        {
            var item = serializationService.DeserializeChanges<TItem>(await itemRestClient.GetItemAsync(typeof(TItem).Name, itemId!.Value));
            await ModelSynchronisationService.ReplaceAsync(unitOfWork, item);
        }
        catch (Exception exception)
        {
            exceptions.Add(exception);
        }
    }
}
