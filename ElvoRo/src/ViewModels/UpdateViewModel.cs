/*
 * Shows the update prompt and, on command, opens the app's store page: the Google Play details
 * page for the package name on Android, and the App Store page for the configured Apple id on
 * every other platform.
 */
using System.Windows.Input;
using ElvoRo.Resources;
using ElvoRo.Services;
using ElvoRo.Services.Core;
using ElvoRo.Utils;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Devices;

namespace ElvoRo.ViewModels;

public class UpdateViewModel : ViewModelBase
{
    public UpdateViewModel(ParamContainer paramContainer)
        : base(paramContainer)
    {
        HeaderImage = CustomizationService.HomeViewHeaderImage;
        Title = Labels.UpdateAppTitle;
        OpenStoreCommand = new Command(async () => await OpenStoreAsync());
    }

    public ICommand OpenStoreCommand { get; }

    public override Task Initialize()
    {
        return Task.CompletedTask;
    }

    private static async Task OpenStoreAsync()
    {
        var isAndroid = DeviceInfo.Current.Platform == DevicePlatform.Android;
        var bundleID = AppInfo.Current.PackageName;
        var appleId = ConfigurationService.AppleId;
        var url = GetStoreUrl(isAndroid, bundleID, appleId);
        await Launcher.Default.OpenAsync(url);
    }

    /// <summary>
    /// Only the Android flag selects the Play link; every other platform gets the App Store link
    /// built from appleId.
    /// </summary>
    public static string GetStoreUrl(bool isAndroid, string bundleID, string appleId)
    {
        return isAndroid ? $"https://play.google.com/store/apps/details?id={bundleID}" : $"https://apps.apple.com/de/app/{appleId}";
    }
}
