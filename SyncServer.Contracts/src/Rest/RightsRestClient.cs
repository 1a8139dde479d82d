using Common.Interfaces;
using SyncServer.Contracts.Dtos;
using SyncServer.Contracts.Entities;
using SyncServer.Contracts.Interfaces;

namespace SyncServer.Contracts.Rest;

/// <summary>
/// The sync server's rights: users, their devices, streams and models with the roles that may read
/// them, public keys, key containers and the login that opens the session of the other clients.
/// </summary>
public class RightsRestClient : RestClientBase, IRightsRestClient
{
    public async Task<IList<PublicKey>> GetPublicKeysForStreamAsync(Guid userId, Guid streamId)
        => await SendAsync<List<PublicKey>>(HttpMethod.Post, "rights/publickeys/stream", new { UserId = userId, StreamId = streamId });

    public async Task<IList<PublicKey>> GetPublicKeysForModelAsync(Guid userId, Guid modelId)
        => await SendAsync<List<PublicKey>>(HttpMethod.Post, "rights/publickeys/model", new { UserId = userId, ModelId = modelId });

    public Task<string> RegisterUserAsync(RegisterUserRequest request) => SendAsync<string>(HttpMethod.Post, "rights/users", request);

    public Task<bool> UpdateUserLicenceAsync(UpdateUserLicenceRequest request) => SendAsync<bool>(HttpMethod.Post, "rights/users/licence", request);

    public Task<Guid> RegisterDeviceAsync(RegisterDeviceRequest request) => SendAsync<Guid>(HttpMethod.Post, "rights/devices", request);

    public Task<bool> CreateStreamAsync(CreateStreamRequest request) => SendAsync<bool>(HttpMethod.Post, "rights/streams", request);

    public Task<bool> CreateModelAsync(CreateModelRequest request) => SendAsync<bool>(HttpMethod.Post, "rights/models", request);

    public Task<bool> AddStreamRoleAsync(AddStreamRoleRequest request) => SendAsync<bool>(HttpMethod.Post, "rights/streams/roles", request);

    public Task<bool> AddModelRoleAsync(AddModelRoleRequest request) => SendAsync<bool>(HttpMethod.Post, "rights/models/roles", request);

    public Task<bool> IsDeviceRegistered(Guid userId) => SendAsync<bool>(HttpMethod.Get, $"rights/users/{userId}/registered");

    public Task<bool> SaveKeyContainer(SaveKeyContainerRequest request) => SendAsync<bool>(HttpMethod.Post, "rights/keycontainers", request);

    public Task<string> GetKeyContainer(string registrationToken)
        => SendAsync<string>(HttpMethod.Post, "rights/keycontainers/get", new { RegistrationToken = registrationToken });

    public Task<bool> DeleteDeviceAsync(Guid deviceId) => SendAsync<bool>(HttpMethod.Delete, $"rights/devices/{deviceId}");

    public async Task<IList<Device>> GetDevicesAsync(Guid userId) => await SendAsync<List<Device>>(HttpMethod.Get, $"rights/users/{userId}/devices");

    public Task<bool> DeactivateUser(string registrationToken)
        => SendAsync<bool>(HttpMethod.Post, "rights/users/deactivate", new { RegistrationToken = registrationToken });

    /// <summary>
    /// Opens the user's session; a deactivated user is refused ("Gone: Benutzer … ist deaktiviert!").
    /// </summary>
    public async Task LoginAsync(Guid userId, string registrationToken)
        => SessionToken = await SendAsync<string>(HttpMethod.Post, "rights/login", new { UserId = userId, RegistrationToken = registrationToken });

    public bool IsAuthenticated() => SessionToken != null;

    /// <summary>
    /// Logs in with the device's stored credentials unless a session is open.
    /// </summary>
    public async Task TryAuthenticateAsync(IUnitOfWork unitOfWork)
    {
        if (IsAuthenticated())
        {
            return;
        }
        var credentials = await unitOfWork.Repository<SyncCredentialsEntity>().GetFirstOrDefaultAsync()
            ?? throw new InvalidOperationException("Das Gerät ist nicht beim Sync-Server registriert.");
        await LoginAsync(credentials.UserId, credentials.RegistrationToken);
    }
}
