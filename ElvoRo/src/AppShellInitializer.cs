using ElvoRo.Interfaces;
using ElvoRo.Utils;

namespace ElvoRo;

/// <summary>
/// The start-up work of the shell, which the pages wait for before they load their data
/// (ViewModelBase.PreInitialize): one synchronisation with the backend, so the first pages show
/// the shop's current data. An unregistered device has nothing to synchronise.
/// </summary>
public static class AppShellInitializer
{
    public static bool IsInitialized { get; private set; }

    /// <summary>
    /// Failures are logged; the pages are released in any case.
    /// </summary>
    public static async Task InitializeAppAsync()
    {
        try
        {
            if (RegistrationHelper.IsDeviceRegistrated())
            {
                await App.GetService<Func<ISynchronisationService>>()!().SynchronizeAsync();
            }
        }
        catch (Exception ex)
        {
            App.GetService<ILogger<App>>()?.LogError(ex, "Fehler beim Start der App.");
        }
        finally
        {
            IsInitialized = true;
        }
    }
}
