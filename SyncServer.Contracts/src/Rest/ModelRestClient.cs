using SyncServer.Contracts.Dtos;
using SyncServer.Contracts.Interfaces;

namespace SyncServer.Contracts.Rest;

public class ModelRestClient : RestClientBase, IModelRestClient
{
    public Task<GetModelsResponse> GetUpdatesAsync(GetModelsRequest request)
        => SendAsync<GetModelsResponse>(HttpMethod.Post, "models/updates", request);

    public Task<UpdateModelsResponse> UpdateModelsAsync(UpdateModelsRequest updateModelRequest)
        => SendAsync<UpdateModelsResponse>(HttpMethod.Post, "models", updateModelRequest);
}
