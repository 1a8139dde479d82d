using System.Reflection;
using Common.Interfaces;
using SyncServer.Contracts.Dtos;
using SyncServer.Contracts.Entities;
using SyncServer.Contracts.Interfaces;

namespace SyncServer.Contracts.Services.Models;

/// <summary>
/// Synchronises the customer's models (the types IModelSyncConfigService names) with the sync
/// server: the app's changed models are pushed first, encrypted for the readers of the customer's
/// stream, then every newer update of the models the customer may read replaces the stored model.
/// The customer's stream and user share the customer's id.
/// </summary>
public class ModelSynchronisationService(
    IModelRestClient modelRestClient,
    IRightsRestClient rightsRestClient,
    IModelSyncConfigService modelSyncConfigService,
    ISerializationService serializationService,
    IRsaEncryptionService rsaEncryptionService,
    IAesEncryptionService aesEncryptionService) : IModelSynchronisationService
{
    private readonly ChangeEncryption _changeEncryption = new(rsaEncryptionService, aesEncryptionService);

    public async Task<Guid> GetCustomerIdAsync(IUnitOfWork unitOfWork)
        => (await Credentials(unitOfWork)).UserId;

    public async Task<Dictionary<Guid, string>> GetLastSyncTimeAsync(IUnitOfWork unitOfWork, Guid customerId)
    {
        var lastSyncTimes = new Dictionary<Guid, string>();
        foreach (var type in ModelTypes().Values)
        {
            foreach (var model in await GetAllAsync(unitOfWork, type))
            {
                if (!string.IsNullOrEmpty(model.SynchronizedAt)) lastSyncTimes[model.Id] = model.SynchronizedAt;
            }
        }
        return lastSyncTimes;
    }

    public async Task<Exception> SynchronizeAppAsync(IUnitOfWork unitOfWork, Guid customerId, Dictionary<Guid, string> lastSyncTimes)
    {
        try
        {
            await SynchronizeAsync(unitOfWork, customerId, lastSyncTimes);
            return null;
        }
        catch (Exception exception)
        {
            return exception;
        }
    }

    public async Task<List<Type>> SynchronizeServiceAsync(Func<IUnitOfWork> unitOfWorkFactory, Guid customerId, List<Exception> exceptions)
    {
        try
        {
            using var unitOfWork = unitOfWorkFactory();
            var changed = await SynchronizeAsync(unitOfWork, customerId, await GetLastSyncTimeAsync(unitOfWork, customerId));
            await unitOfWork.SaveChangesAsync();
            return changed;
        }
        catch (Exception exception)
        {
            exceptions.Add(exception);
            return [];
        }
    }

    /// <summary>
    /// Returns the types of the models the server changed.
    /// </summary>
    private async Task<List<Type>> SynchronizeAsync(IUnitOfWork unitOfWork, Guid customerId, Dictionary<Guid, string> lastSyncTimes)
    {
        await rightsRestClient.TryAuthenticateAsync(unitOfWork);
        var credentials = await Credentials(unitOfWork);
        var lastIndexes = lastSyncTimes.Where(x => long.TryParse(x.Value, out _)).ToDictionary(x => x.Key, x => long.Parse(x.Value));

        // Push: the app's models it changed.
        var pushed = new List<ISyncModelBase>();
        var request = new UpdateModelsRequest();
        var readers = await rightsRestClient.GetPublicKeysForStreamAsync(credentials.UserId, customerId);
        var sessionId = Guid.NewGuid();
        foreach (var type in modelSyncConfigService.GetDefaultAppModels().Select(x => x.GetType()))
        {
            foreach (var model in (await GetAllAsync(unitOfWork, type)).Where(x => x.ShouldSync))
            {
                pushed.Add(model);
                request.Events.Add(new UpdateEvent
                {
                    Id = Guid.NewGuid(), StreamId = customerId, SessionId = sessionId, CreatedAt = DateTime.UtcNow,
                    UserId = credentials.UserId, DeviceId = credentials.DeviceId, ModelId = model.Id, ModelType = type.Name,
                    Change = _changeEncryption.Encrypt(serializationService.SerializeChanges(model), readers), ClientIndex = request.Events.Count,
                });
            }
        }
        if (request.Events.Count > 0)
        {
            var response = await modelRestClient.UpdateModelsAsync(request);
            foreach (var (model, update) in pushed.Zip(request.Events))
            {
                model.ShouldSync = false;
                model.SynchronizedAt = response.ServerIndexes[update.Id].ToString();
                lastIndexes[model.Id] = response.ServerIndexes[update.Id];
            }
            await unitOfWork.SaveChangesAsync();
        }

        // Pull: newer updates of every model, the last one of a model wins.
        var types = ModelTypes();
        var changed = new List<Type>();
        var updates = await modelRestClient.GetUpdatesAsync(new GetModelsRequest { LastServerIndexes = lastIndexes });
        foreach (var update in updates.Events.OrderBy(x => x.ServerIndex))
        {
            if (!types.TryGetValue(update.ModelType, out var type)) continue;
            var model = (ISyncModelBase)serializationService.DeserializeChanges(
                _changeEncryption.Decrypt(update.Change, credentials.UserId, credentials.PrivateRsaKey), type);
            model.ShouldSync = false;
            model.SynchronizedAt = update.ServerIndex.ToString();
            await ReplaceAsync(unitOfWork, model);
            changed.Add(type);
        }
        return [.. changed.Distinct()];
    }

    private Dictionary<string, Type> ModelTypes()
        => modelSyncConfigService.GetDefaultServiceModels().Concat(modelSyncConfigService.GetDefaultAppModels())
            .Select(x => x.GetType()).ToDictionary(x => x.Name);

    private static async Task<SyncCredentialsEntity> Credentials(IUnitOfWork unitOfWork)
        => await unitOfWork.Repository<SyncCredentialsEntity>().GetFirstOrDefaultAsync()
            ?? throw new InvalidOperationException("Das Gerät ist nicht beim Sync-Server registriert.");

    private static Task<List<ISyncModelBase>> GetAllAsync(IUnitOfWork unitOfWork, Type type)
        => (Task<List<ISyncModelBase>>)Generic(nameof(GetAllOfAsync), type).Invoke(null, [unitOfWork])!;

    private static async Task<List<ISyncModelBase>> GetAllOfAsync<TModel>(IUnitOfWork unitOfWork) where TModel : class, ISyncModelBase
        => [.. await unitOfWork.Repository<TModel>().GetAllAsync()];

    /// <summary>
    /// The stored model (with what it owns) is deleted and the new one inserted in its place.
    /// </summary>
    internal static Task ReplaceAsync(IUnitOfWork unitOfWork, IEntityBase entity)
        => (Task)Generic(nameof(ReplaceWithAsync), entity.GetType()).Invoke(null, [unitOfWork, entity])!;

    private static async Task ReplaceWithAsync<TEntity>(IUnitOfWork unitOfWork, TEntity entity) where TEntity : class, IEntityBase
    {
        var repository = unitOfWork.Repository<TEntity>();
        var id = entity.Id;
        if (await repository.GetSingleOrDefaultAsync(x => x.Id == id) is { } stored)
        {
            repository.Delete(stored);
            await unitOfWork.SaveChangesAsync();
        }
        await repository.InsertAsync(entity);
        await unitOfWork.SaveChangesAsync();
    }

    private static MethodInfo Generic(string name, Type type)
        => typeof(ModelSynchronisationService).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Static)!.MakeGenericMethod(type);
}
