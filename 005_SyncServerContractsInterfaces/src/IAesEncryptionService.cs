namespace SyncServer.Contracts.Interfaces;

/// <summary>
/// Symmetric encryption of change data for the sync server.
/// </summary>
public interface IAesEncryptionService
{
}
