using Common.Interfaces;
using SyncServer.Contracts.Dtos;
using SyncServer.Contracts.Interfaces;
using SyncServer.Contracts.Models;

// Placeholders for the V1 sync clients and services: they exist so the app can register them,
// and every call throws NotSupportedException until the V1 sync protocol is written.
namespace SyncServer.Contracts.Rest
{
    public class ModelRestClient : RestClientBase, IModelRestClient
    {
        public Task<GetModelsResponse> GetUpdatesAsync(GetModelsRequest request) => throw V1.NotYet();

        public Task<UpdateModelsResponse> UpdateModelsAsync(UpdateModelsRequest updateModelRequest) => throw V1.NotYet();
    }

    public class ItemRestClient : RestClientBase, IItemRestClient
    {
    }

    public class RightsRestClient : RestClientBase, IRightsRestClient
    {
        public Task<IList<PublicKey>> GetPublicKeysForStreamAsync(Guid userId, Guid streamId) => throw V1.NotYet();
        public Task<IList<PublicKey>> GetPublicKeysForModelAsync(Guid userId, Guid modelId) => throw V1.NotYet();
        public Task<string> RegisterUserAsync(RegisterUserRequest request) => throw V1.NotYet();
        public Task<bool> UpdateUserLicenceAsync(UpdateUserLicenceRequest request) => throw V1.NotYet();
        public Task<Guid> RegisterDeviceAsync(RegisterDeviceRequest request) => throw V1.NotYet();
        public Task<bool> CreateStreamAsync(CreateStreamRequest request) => throw V1.NotYet();
        public Task<bool> CreateModelAsync(CreateModelRequest request) => throw V1.NotYet();
        public Task<bool> AddStreamRoleAsync(AddStreamRoleRequest request) => throw V1.NotYet();
        public Task<bool> AddModelRoleAsync(AddModelRoleRequest request) => throw V1.NotYet();
        public Task<bool> IsDeviceRegistered(Guid userId) => throw V1.NotYet();
        public Task<bool> SaveKeyContainer(SaveKeyContainerRequest request) => throw V1.NotYet();
        public Task<string> GetKeyContainer(string registrationToken) => throw V1.NotYet();
        public Task<bool> DeleteDeviceAsync(Guid deviceId) => throw V1.NotYet();
        public Task<IList<Device>> GetDevicesAsync(Guid userId) => throw V1.NotYet();
        public Task<bool> DeactivateUser(string registrationToken) => throw V1.NotYet();
        public Task LoginAsync(Guid userId, string registrationToken) => throw V1.NotYet();
        public bool IsAuthenticated() => false;
        public Task TryAuthenticateAsync(IUnitOfWork unitOfWork) => throw V1.NotYet();
    }

    internal static class V1
    {
        public static NotSupportedException NotYet() => new("Die Synchronisation mit dem V1-Server ist noch nicht verfügbar.");
    }
}

namespace SyncServer.Contracts.Services.Models
{
    using SyncServer.Contracts.Rest;

    public class ModelSynchronisationService : IModelSynchronisationService
    {
        public Task<Guid> GetCustomerIdAsync(IUnitOfWork unitOfWork) => throw V1.NotYet();
        public Task<Dictionary<Guid, string>> GetLastSyncTimeAsync(IUnitOfWork unitOfWork, Guid customerId) => throw V1.NotYet();
        public Task<Exception> SynchronizeAppAsync(IUnitOfWork unitOfWork, Guid customerId, Dictionary<Guid, string> lastSyncTimes) => throw V1.NotYet();
        public Task<List<Type>> SynchronizeServiceAsync(Func<IUnitOfWork> unitOfWorkFactory, Guid customerId, List<Exception> exceptions) => throw V1.NotYet();
    }

    public class ModelRegistrationService : IModelRegistrationService
    {
        public Task<(RsaKeys RsaKeys, string RegistrationToken)> GetRsaKeysAsync(string code, string pin) => throw V1.NotYet();
        public Task RegisterCustomerDeviceBySyncServerAsync(IUnitOfWork unitOfWork, Guid deviceId, string deviceName, string deviceInfo, string registrationToken, RsaKeys rsaKeys) => throw V1.NotYet();
    }
}

namespace SyncServer.Contracts.Services.Items
{
    using SyncServer.Contracts.Rest;

    public class ItemSynchronisationService : IItemSynchronisationService
    {
        public Task GetItemsFromServerAsync<TItem>(IUnitOfWork unitOfWork, Dictionary<Guid, string> lastSyncTimes, Guid? itemId, List<Exception> exceptions)
            where TItem : class, IEntityBase => throw V1.NotYet();
    }
}
