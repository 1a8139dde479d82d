namespace SyncServer.Contracts;

/// <summary>
/// Names the models a V1 app synchronises, as empty instances: the ones it reads from the server
/// and the ones it pushes.
/// </summary>
public interface IModelSyncConfigService
{
    IEnumerable<object> GetDefaultServiceModels();

    IEnumerable<object> GetDefaultAppModels();
}
