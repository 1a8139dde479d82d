/*
 * Asynchronous client contract for a rights service: registering users and devices, creating
 * streams and models and granting roles on them, fetching public keys, storing and reading key
 * containers, and authenticating.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using SyncServer.Contracts.Dtos;

namespace SyncServer.Contracts.Interfaces
{
    public interface IRightsRestClient
    {
        /// <summary>
        /// Returns the public keys tied to one user for a given stream; the next method does the
        /// same for a model.
        /// </summary>
        Task<IList<PublicKey>> GetPublicKeysForStreamAsync(Guid userId, Guid streamId);
        Task<IList<PublicKey>> GetPublicKeysForModelAsync(Guid userId, Guid modelId);
        Task<string> RegisterUserAsync(RegisterUserRequest request);
        Task<bool> UpdateUserLicenceAsync(UpdateUserLicenceRequest request);
        /// <summary>
        /// Returns the new device's Guid rather than a success flag as most creation calls here do.
        /// </summary>
        Task<Guid> RegisterDeviceAsync(RegisterDeviceRequest request);
        Task<bool> CreateStreamAsync(CreateStreamRequest request);
        Task<bool> CreateModelAsync(CreateModelRequest request);
        Task<bool> AddStreamRoleAsync(AddStreamRoleRequest request);
        Task<bool> AddModelRoleAsync(AddModelRoleRequest request);
        Task<bool> IsDeviceRegistered(Guid userId);
        Task<bool> SaveKeyContainer(SaveKeyContainerRequest request);
        /// <summary>
        /// Key containers are saved through a request object but looked up by registration token.
        /// </summary>
        Task<string> GetKeyContainer(string registrationToken);
        Task<bool> DeleteDeviceAsync(Guid deviceId);
        Task<IList<Device>> GetDevicesAsync(Guid userId);
        Task<bool> DeactivateUser(string registrationToken);
        Task LoginAsync(Guid userId, string registrationToken);
        /// <summary>
        /// The only synchronous member of this contract.
        /// </summary>
        bool IsAuthenticated();
        /// <summary>
        /// Takes the shared unit-of-work type rather than a request object.
        /// </summary>
        Task TryAuthenticateAsync(Common.Interfaces.IUnitOfWork unitOfWork);        
    }
}
