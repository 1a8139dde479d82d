/*
 * Runs a synchronization and reports its outcome as a bool.
 */
namespace ElvoRo.Interfaces;

public interface ISynchronisationService
{
    Task<bool> SynchronizeAsync();
}
