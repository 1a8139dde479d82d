/*
 * Lists installed apps and starts one of them, both asynchronously.
 */
using ElvoRo.Models;

namespace ElvoRo.Interfaces;

public interface IFernbedienungService
{
    Task<List<InstalledApp>> GetInstalledAppsAsync();

    Task StartAppAsync(InstalledApp app);
}
