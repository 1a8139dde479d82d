/*
 * Reads values from MAUI SecureStorage after first checking the legacy store. A value found there
 * is copied into SecureStorage and removed from the legacy store, so each key is migrated on its
 * first read.
 */
using ElvoRo.Utils;

namespace ElvoRo.Services.Core
{
    /// <summary>
    /// https://learn.microsoft.com/en-us/dotnet/maui/platform-integration/storage/secure-storage?view=net-maui-8.0&tabs=android#backup-and-restore
    /// </summary>
    public class SecureStorageService
    {
        /// <summary>
        /// A non-empty legacy value wins over the current store. Empty or missing values in both
        /// stores yield null rather than an empty string.
        /// </summary>
        public static async Task<string> GetStringAsync(string key)
        {
            // NOTE: es kann passieren, dass der key-wert nur in xamarin steht
            var valueFromXamarin = await LegacySecureStorage.GetAsync(key);
            if (!string.IsNullOrEmpty(valueFromXamarin))
            {
                await SecureStorage.SetAsync(key, valueFromXamarin);
                // NOTE: hier müssen wir nur den einen wert gelöschen
                LegacySecureStorage.Remove(key);
                return valueFromXamarin;
            }

            var value = await SecureStorage.GetAsync(key);
            if (!string.IsNullOrEmpty(value))
            {
                return value;
            }

            return null;
        }

        /// <summary>
        /// A legacy value that does not parse as a bool is ignored and left in place, and the
        /// current store is checked instead. A missing or unparseable value in both stores yields
        /// false.
        /// </summary>
        public static async Task<bool> GetBoolAsync(string key)
        {
            if (bool.TryParse(await LegacySecureStorage.GetAsync(key), out var valueFromXamarin))
            {
                await SecureStorage.SetAsync(key, valueFromXamarin.ToString());
                LegacySecureStorage.Remove(key);
                return valueFromXamarin;
            }

            if (bool.TryParse(await SecureStorage.GetAsync(key), out var value))
            {
                return value;
            }

            return false;
        }
    }
}
