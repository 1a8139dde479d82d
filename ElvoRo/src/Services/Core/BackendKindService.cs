/*
 * Chooses which backend the REST clients talk to, stores that choice in secure storage and caches
 * it for the rest of the run. At start-up, the parameterless InitializeBackendKindAsync reads the
 * kind. A leftover Backend.txt marker wins first, then the stored value, and any failure falls
 * back to Production. It then sets the shared RestClientBase.BaseUrl, persists the kind and caches
 * it.
 */
using ElvoRo.AppVersionManagement;
using ElvoRo.Interfaces;
using TalviRex.Contracts.Next.REST;
using Microsoft.Extensions.Logging;
using Microsoft.Maui.Storage;
using System.IO;

namespace ElvoRo.Services.Core;

public class BackendKindService : IBackendKindService
{
    private const string _backendKindStorageKey = "backendKind";

    private readonly ILogger<BackendKindService>? _logger;
    private readonly ISecureStorage _secureStorage;

    private BackendKind? _backendKind;

    public BackendKindService(ILogger<BackendKindService>? logger, ISecureStorage secureStorage)
    {
        _logger = logger;
        _secureStorage = secureStorage;
    }

    public async Task InitializeBackendKindAsync()
    {
        var backendKind = await GetBackendKind();
        await InitializeBackendKindAsync(backendKind);
    }

    public async Task InitializeBackendKindAsync(BackendKind backendKind)
    {
        string baseUrl = backendKind switch
        {
            BackendKind.TestingSlot => "https://service-testing.example/",
            BackendKind.DevSlot => "https://service-dev.example/",
            _ => "https://service.example/"
        };

        // When the ELVORO_BACKEND_URL environment variable is set, it replaces the slot's URL, but
        // the chosen kind is still stored and cached.
        RestClientBase.BaseUrl = Environment.GetEnvironmentVariable("ELVORO_BACKEND_URL") ?? baseUrl;
        await PersistBackendKindAsync(backendKind.ToString());
        _backendKind = backendKind;
    }

    /// <summary>
    /// Reads Production until an initialization has cached a kind.
    /// </summary>
    public BackendKind BackendKind => _backendKind ?? BackendKind.Production;

    private async Task<BackendKind> GetBackendKind()
    {
        try
        {
            if (_backendKind == null)
            {
                // if the backend file exists, use Production and delete the file.
                if (File.Exists(BackendKindPath))
                {
                    _backendKind = BackendKind.Production;
                    File.Delete(BackendKindPath);
                }
                else if (Enum.TryParse<BackendKind>(await GetBackendKindFromStorageAsync(), out var fromStorage))
                    _backendKind = fromStorage;
            }

            // If storage held text that does not parse, for example "Foo", _backendKind stays null
            // and Value throws. The catch below then returns Production.
            return _backendKind.Value;
        }
        catch
        {
            return BackendKind.Production;
        }
    }

    private async Task PersistBackendKindAsync(string backendKind)
    {
        try
        {
            await _secureStorage.SetAsync(_backendKindStorageKey, backendKind);
        }
        catch (Exception e)
        {
            _logger?.LogError(e, "Fehler beim Schreiben von 'BackendKindStorageKey'.");
        }
    }

    private async Task<string> GetBackendKindFromStorageAsync()
    {
        try
        {
            return await _secureStorage.GetAsync(_backendKindStorageKey) ?? BackendKind.Production.ToString();
        }
        catch (Exception e)
        {
            _logger?.LogError(e, "Fehler beim Lesen von 'BackendKindStorageKey'.");
            return BackendKind.Production.ToString();
        }
    }
    
    /// <summary>
    /// Kept under PathService.DefaultPath. Its presence forces Production, and GetBackendKind
    /// deletes it as soon as it is seen.
    /// </summary>
    public static readonly string BackendKindPath = Path.Combine(PathService.DefaultPath, "Backend.txt");
}
