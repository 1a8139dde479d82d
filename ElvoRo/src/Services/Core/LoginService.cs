/*
 * Unlocks the app's database with a PIN and records the result in the static IsLogged. The
 * parameterless TryLoginAsync performs automatic login: it continues only when the save-PIN flag
 * is set and a PIN is stored, and then calls the PIN overload. The overload builds a new database
 * service, initialises it with the PIN, and throws on failure. When asked to, it stores the PIN
 * and the flag, and only after that does it set IsLogged. Logout clears the login state and the
 * stored PIN.
 */
using System.Diagnostics;
using ElvoRo.Database;
using ElvoRo.Interfaces;
using Microsoft.Extensions.Logging;
using Microsoft.Maui.Storage;

namespace ElvoRo.Services.Core;

public class LoginService : ILoginService
{
    /// <summary>
    /// Secure-storage keys for the PIN itself and for the save-PIN choice, which is stored as
    /// "True" or "False".
    /// </summary>
    public const string _secureStoragePinKey = "appPin";
    public const string _secureStoragePinCheckBoxState = "savePinCheked";

    private readonly Func<IDatabaseService> _databaseServiceFactory;
    private readonly ILogger _logger;

    /// <summary>
    /// Because it is static, every instance and caller sees a single login state.
    /// </summary>
    public static bool IsLogged { get; set; }

    public LoginService(Func<IDatabaseService> databaseServiceFactory, ILogger logger)
    {
        _databaseServiceFactory = databaseServiceFactory;
        _logger = logger;
    }

    public async Task<bool> TryLoginAsync()
    {
        try
        {
            // Logout removes the PIN but keeps this flag, so after a logout this method stops at
            // the empty-PIN check below instead.
            if (!await GetSavePinCheckedAsync())
            {
                return false;
            }

            var pin = await SecureStorageService.GetStringAsync(_secureStoragePinKey);

            if (string.IsNullOrWhiteSpace(pin))
            {
                return false;
            }

            // Passing false avoids rewriting the PIN and flag that are already stored; a failure
            // throws and lands in the catch below.
            await TryLoginAsync(pin, false);

            return IsLogged;
        }
        catch (Exception ex)
        {
            _logger?.LogError(ex, "Fehler beim Login.");
            return false;
        }
    }

    public async Task TryLoginAsync(string pin, bool isSavePinChecked)
    {
        // Times only the database initialisation, for the info log.
        var timer = Stopwatch.StartNew();

        var databaseService = _databaseServiceFactory();

        // A fresh database service is built for each attempt; a wrong PIN or any other failure
        // throws here and leaves IsLogged unchanged.
        if (!await databaseService.InitializeDatabaseAsync(pin))
        {
            throw new Exception("Database Initialization Exception.");
        }

        timer.Stop();

        _logger?.LogInformation("Datenbank initializiert in: {elapsed} ms", timer.ElapsedMilliseconds.ToString());

        // An unchecked box saves nothing and does not clear a PIN or flag that was stored earlier.
        if (isSavePinChecked)
        {
            await SecureStorage.SetAsync(_secureStoragePinKey, pin);

            await PersistSavePinCheckedAsync(isSavePinChecked);
        }

        IsLogged = true;

        _logger?.LogDebug("Eingeloggt");
    }

    public void Logout()
    {
        IsLogged = false;

        SecureStorage.Remove(_secureStoragePinKey);

        SqlLiteConnectionManager.SetDefault(null);
    }

    public async Task PersistSavePinCheckedAsync(bool isSavePinChecked)
    {
        await SecureStorage.SetAsync(_secureStoragePinCheckBoxState, isSavePinChecked.ToString());
    }

    public async Task<bool> GetSavePinCheckedAsync()
    {
        try
        {
            // Any read error is logged and treated as unchecked, so automatic login is skipped.
            return await SecureStorageService.GetBoolAsync(_secureStoragePinCheckBoxState);
        }
        catch (Exception ex)
        {
            _logger?.LogError(ex, "Fehler beim Lesen von 'SavePinCheked'.");
            return false;
        }
    }
}
