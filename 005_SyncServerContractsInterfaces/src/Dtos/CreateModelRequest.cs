namespace SyncServer.Contracts.Dtos;

/// <summary>
/// Request of IRightsRestClient.CreateModelAsync.
/// </summary>
public class CreateModelRequest
{
}
