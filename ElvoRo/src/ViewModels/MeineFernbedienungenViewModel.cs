/*
 * Lists the remote-control apps that the injected service reports as installed and starts one when
 * the user picks it. Initialize awaits the list from the service, then assigns InstalledApps and
 * IsDataAvailable through the application dispatcher. OpenAppCommand hands its InstalledApp
 * parameter back to the same service.
 */
using Common.Interfaces;
using ElvoRo.Interfaces;
using ElvoRo.Models;
using ElvoRo.Resources;
using ElvoRo.Utils;
using System.Windows.Input;

namespace ElvoRo.ViewModels;

/// <summary>
/// ViewModel for remotes view
/// </summary>
public class MeineFernbedienungenViewModel : ViewModelBase
{
    private readonly IFernbedienungService _fernbedienungService;
    private List<InstalledApp> _installedApps = [];

    /// <summary>
    /// Inits new instance of MeineFernbedienungenViewModel
    /// </summary>
    public MeineFernbedienungenViewModel(ParamContainer paramContainer, IFernbedienungService fernbedienungService) : base(paramContainer)
    {
        HeaderImage = "header_fernbedienung.jpg";
        Title = Labels.MyRemotes;
        _fernbedienungService = fernbedienungService;

        // The command parameter is the InstalledApp the command is invoked with; errors from
        // starting it are logged in OpenApp and not rethrown.
        OpenAppCommand = new Command<InstalledApp>(async (InstalledApp app) => { await OpenApp(app); });
    }

    /// <summary>
    /// OpenAppCommand
    /// </summary>
    public ICommand OpenAppCommand { get; }

    /// <summary>
    /// App list
    /// </summary>
    public List<InstalledApp> InstalledApps
    {
        get
        {
            return _installedApps;
        }
        set
        {
            SetProperty(ref _installedApps, value);
        }
    }

    /// <summary>
    /// Starts app on device
    /// </summary>
    /// <param name="installedApp"></param>
    private async Task OpenApp(InstalledApp installedApp)
    {
        try
        {
            await _fernbedienungService.StartAppAsync(installedApp);
        }
        catch (Exception ex)
        {
            _logger?.LogError(ex, "Fehler in StartAppAsync");
        }
    }

    /// <summary>
    /// Displays available remotes on device
    /// </summary>
    /// <returns></returns>
    public override async Task Initialize()
    {
        List<InstalledApp> installedApps;
        try
        {
            installedApps = await _fernbedienungService.GetInstalledAppsAsync();
        }
        catch (Exception ex)
        {
            _logger?.LogError(ex, "Fehler in GetInstalledAppsAsync");
            // A failed lookup falls back to an empty list, so the page shows the no-data state
            // instead of failing.
            installedApps = [];
        }


        // Change page only on UI thread
        Application.Current.Dispatcher.Dispatch(() =>
        {
            try
            {
                InstalledApps = installedApps;
                // Counts the list just assigned, so an empty result from the service or from the
                // fallback gives false.
                IsDataAvailable = InstalledApps.Count > 0;
            }
            catch (Exception ex)
            {
                _logger?.LogError(ex, "Fehler in MeineFernbedienungViewModel");
            }
        });
    }
}
