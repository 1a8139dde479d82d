using ElvoRo.Models;
using ElvoRo.Resources;
using ElvoRo.Services;
using ElvoRo.Utils;

namespace ElvoRo.ViewModels;

/// <summary>
/// Lists the third-party package licences shown to the user.
/// </summary>
public class ThirdPartyLicensesViewModel : ViewModelBase
{
    private List<ThirdPartyLicense> _thirdPartyLicenses;
    public ThirdPartyLicensesViewModel(ParamContainer paramContainer) : base(paramContainer)
    {
        HeaderImage = "header_lizenzen.jpg";
        Title = Labels.ThirdPartyLicenses;
    }

    public List<ThirdPartyLicense> ThirdPartyLicenses
    {
        get => _thirdPartyLicenses;
        set => SetProperty(ref _thirdPartyLicenses, value);
    }

    /// <summary>
    /// The app's own packages are excluded by name. Entries lacking a licence or package URL are
    /// dropped.
    /// </summary>
    public override async Task Initialize()
    {
        // Es sind alle Lizenzinformationen vorhanden, besonders für die Nuget Packages der App selber
        // Wir blenden unsere eigenen Nuget Packages aus und filtern auf volständige Einträge
        List<ThirdPartyLicense> licenses = (await ThirdPartyLicenseHelper.GetThirdPartyLicensesAsync()).Where(x => !x.PackageName.Contains("ElvoRo") && !x.PackageName.Contains("SyncServer") && !string.IsNullOrEmpty(x.LicenseUrl) && !string.IsNullOrEmpty(x.PackageUrl)).ToList();
        // Assigned through the dispatcher so the bound list changes on the UI thread.
        Application.Current!.Dispatcher.Dispatch(() =>
        {
            ThirdPartyLicenses = licenses;
        });
    }
}
