/*
 * Compares the installed app version with the version listed in the platform's store and, if the
 * store version is higher, replaces the main page with an update page on the UI thread. Store
 * versions come from an HTTP request and are parsed per platform. Both version strings are padded
 * to four parts before they are compared.
 */
using System.Text.RegularExpressions;
using ElvoRo.Interfaces;
using ElvoRo.Views;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json.Linq;
using Version = System.Version;

namespace ElvoRo.Services.Core
{
    public class UpdateService : IUpdateService
    {
        private readonly ILogger<UpdateService> _logger;

        public UpdateService(ILogger<UpdateService> logger) => _logger = logger;

        /// <summary>
        /// Every failure, including an HTTP error, JSON parsing or an unparseable version, is
        /// logged and swallowed. A null store version, which comes from a non-success response or
        /// an Android page without a match, returns silently.
        /// </summary>
        public async Task CheckAppUpdateAsync()
        {
            try
            {
                var storeVersion = await GetLatestAppVersionFromStoreAsync();

                if (storeVersion is null)
                {
                    return;
                }

                // An empty store version from the iOS parser is padded to ".0.0.0", which
                // Version.Parse rejects. The exception ends in the catch block below.
                var doUpdate = ShouldUpdate(AppInfo.Current.VersionString, storeVersion);

                if (!doUpdate)
                {
                    _logger?.LogDebug("Kein AppStore / PlayStore Update.");
                    return;
                }

                // BindingContext mittels UpdatePageModel geht nicht, da MainPage im UI-Thread aufgerufen werden muss.
                Application.Current.Dispatcher.Dispatch(() => Application.Current.MainPage = new UpdatePage());
            }
            catch (Exception exception)
            {
                _logger?.LogError(exception, "App Update: Exception");
            }
        }

        /// <summary>
        /// installedVersion < storeVersion => true
        /// </summary>
        public static bool ShouldUpdate(string installedVersion, string storeVersion)
        {
            var installedVersionParsed = GetVersion(installedVersion);
            var storeVersionParsed = GetVersion(storeVersion);
            return installedVersionParsed < storeVersionParsed;
        }

        /// <summary>
        /// Transformiert zu C#-Version.
        /// Bei kleineren Version als Revision wird Revision mit Nullen aufgefüllt.
        /// </summary>
        private static Version GetVersion(string version)
        {
            version = FixWrongBelnetorVersion(version);
            version = ExtendVersionIfTooShort(version);
            return Version.Parse(version);
        }

        private static string FixWrongBelnetorVersion(string version)
        {
            if (version == "3.01")
            {
                return "3.0.1";
            }

            return version;
        }

        private static string ExtendVersionIfTooShort(string version)
        {
            var countDots = version.Count(f => f == '.');

            if (countDots == 3)
            {
                return version;
            }

            if (countDots == 2)
            {
                return version + ".0";
            }

            if (countDots == 1)
            {
                return version + ".0.0";
            }

            if (countDots == 0)
            {
                return version + ".0.0.0";
            }

            throw new ArgumentException("Version muss im Format Major.Mino.Build.Revision sein");
        }

        private async Task<string> GetLatestAppVersionFromStoreAsync()
        {
            // The package name serves as the store identifier on both platforms.
            var bundleID = AppInfo.Current.PackageName;
            var isAndroid = DeviceInfo.Current.Platform == DevicePlatform.Android;

            return await GetLatestAppVersionFromStoreInternalAsync(isAndroid, bundleID);
        }

        /// <summary>
        /// REF: https://stackoverflow.com/q/49176816
        /// Zuerst die Version aus Url holen, dann die Zeichenkette parsen.
        /// Das Parsen ist je nach System anders.
        /// </summary>
        public async Task<string> GetLatestAppVersionFromStoreInternalAsync(bool isAndroid, string bundleID)
        {
            // A new HttpClient is created and disposed for each call. The response body is parsed
            // only on a success status.
            string appStoreUrl;
            appStoreUrl = GetStoreUpdateUrl(isAndroid, bundleID);
            using var httpClient = new HttpClient();
            var response = await httpClient.GetAsync(new Uri(appStoreUrl));

            if (!response.IsSuccessStatusCode)
            {
                _logger?.LogInformation("GetLatestAppVersionFromStoreInternalAsync Url Abfrage Fehler: {status}", response.StatusCode); // Not 200 => Nicht online
                return null;
            }

            var content = await response.Content.ReadAsStringAsync();

            return isAndroid
                ? GetVersionForAndroid(content)
                : GetVersionForiOS(content);
        }

        /// <summary>
        /// Takes the version field of the first entry in the "results" array. Missing parts, or
        /// empty content, give an empty string. Content that is not a JSON object makes
        /// JObject.Parse throw to the caller.
        /// </summary>
        private static string GetVersionForiOS(string raw)
        {
            if (string.IsNullOrEmpty(raw))
            {
                return string.Empty;
            }

            var root = JObject.Parse(raw);

            if (root is null)
            {
                return null;
            }

            return root["results"]?[0]?["version"]?.ToString() ?? string.Empty;
        }

        private static string GetVersionForAndroid(string raw)
        {
            // Finds the first three-part version wrapped in double brackets and quotes, for
            // example [["2.4.1"]], and strips the brackets and quotes to return "2.4.1". The
            // pattern has no capture groups, so Groups.Count is always 1 and the test depends on
            // Success alone.
            var match = Regex.Match(raw, @"\[\[\""\d+.\d+.\d+\""\]\]");
            if (match.Groups.Count == 1 && match.Groups[0].Success)
            {
                return match.Value.Replace("[", "").Replace("]", "").Replace("\"", "");
            }

            return null;
        }

        /// <summary>
        /// The Android base address comes from the ELVORO_STORE_URL environment variable and falls
        /// back to the public Play Store root. It must end with a slash, because the path is
        /// appended directly. The iOS lookup is fixed to the German storefront.
        /// </summary>
        private static string GetStoreUpdateUrl(bool isAndroid, string bundleID)
        {
            if (isAndroid)
            {
                return $"{Environment.GetEnvironmentVariable("ELVORO_STORE_URL") ?? "https://play.google.com/"}store/apps/details?id={bundleID}";
            }

            return $"http://itunes.apple.com/lookup?bundleId={bundleID}&country=de";
        }
    }
}
