/*
 * Runs an app-update check asynchronously, returning no result.
 */
namespace ElvoRo.Interfaces;

public interface IUpdateService
{
    Task CheckAppUpdateAsync();
}
