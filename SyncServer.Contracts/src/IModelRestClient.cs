/*
 * Contract for fetching model updates and sending model changes asynchronously, each call taking a
 * request object and returning a response.
 */
using System.Threading.Tasks;
using SyncServer.Contracts.Dtos;

namespace SyncServer.Contracts.Interfaces
{
    public interface IModelRestClient
    {
        Task<GetModelsResponse> GetUpdatesAsync(GetModelsRequest request);
        Task<UpdateModelsResponse> UpdateModelsAsync(UpdateModelsRequest updateModelRequest);
    }
}
