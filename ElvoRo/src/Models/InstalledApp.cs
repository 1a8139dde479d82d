/*
 * Holds an app's title and manufacturer plus a separate identifier for each platform: an Android
 * package name and an iOS URL scheme.
 */
namespace ElvoRo.Models
{
    public class InstalledApp
    {
        public string Title { get; set; }
        public string AndroidPackageName { get; set; }
        public string IOSUrlScheme { get; set; }
        public string Manufacturer { get; set; }
        public InstalledApp() { }
    }
}
