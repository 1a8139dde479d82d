/*
 * Describes one third-party package: its name, version and URL, plus its license type and license
 * URL.
 */
namespace ElvoRo.Models
{
    public class ThirdPartyLicense
    {
        public string PackageName { get; set; }
        public string LicenseType { get; set; }
        public string PackageUrl { get; set; }
        public string LicenseUrl { get; set; }
        public string PackageVersion { get; set; }
    }
}
