/*
 * Finds and launches hearing-aid companion apps on Android. The constructor builds a fixed list of
 * five known apps. GetInstalledAppsAsync keeps those whose package can be looked up through
 * IsPackageInstalled. StartAppAsync checks the package again before launching it, so an app
 * removed in the meantime is skipped quietly. Both methods do their work synchronously and return
 * already completed tasks.
 */
using Android.Content;
using Android.Content.PM;
using Android.OS;
using ElvoRo.Interfaces;
using ElvoRo.Models;
using Microsoft.Extensions.Logging;

namespace ElvoRo.Platforms.Android.Services;

public class FernbedienungService : IFernbedienungService
{
	private readonly ILogger _logger;
	private readonly PackageManager _packageManager;
	/// <summary>
	/// Only these packages are ever reported or started; other installed apps are never discovered.
	/// </summary>
	private readonly List<InstalledApp> _predefinedApps;

	public FernbedienungService(ILogger<FernbedienungService> logger)
	{
		_logger = logger;
		// Captured once, at construction, from the application context, so the MAUI platform
		// context must already be set up when the service is created.
		_packageManager = Microsoft.Maui.ApplicationModel.Platform.AppContext.ApplicationContext.PackageManager;
		_predefinedApps = new List<InstalledApp>
		{
			new()
			{
				Title = "Audio Service App",
				AndroidPackageName = "com.audioservice.rta",
				Manufacturer = "Sivantos Pte Ltd."
			},
			new() { Title = "Beltone HearMax", AndroidPackageName = "com.beltone.hearmax", Manufacturer = "GN Hearing"},
			new() { Title = "Bernafon App", AndroidPackageName = "com.bernafon.bernafonapp", Manufacturer = "Bernafon AG"},
			new()
			{
				Title = "HANSATON stream remote",
				AndroidPackageName = "com.sonova.hansaton.rcapp",
				Manufacturer = "Sonova AG"
			},
			new()
			{
				Title = "myPhonak",
				AndroidPackageName = "com.sonova.phonak.dsapp",
				Manufacturer = "Sonova AG"
			},
		};
	}

	public Task<List<InstalledApp>> GetInstalledAppsAsync()
	{
		var apps = new List<InstalledApp>();
		foreach (var app in _predefinedApps)
		{
			// The result keeps the list's order, and it is an empty list when none of the apps is
			// installed.
			if (IsPackageInstalled(app.AndroidPackageName))
			{
				apps.Add(app);
			}
		}

		return Task.FromResult(apps);
	}

	public Task StartAppAsync(InstalledApp app)
	{
		if (IsPackageInstalled(app.AndroidPackageName))
		{
			var intent = _packageManager.GetLaunchIntentForPackage(app.AndroidPackageName);
			// NewTask is required because the activity is started from the application context
			// rather than from an activity.
			intent?.SetFlags(ActivityFlags.NewTask);
			if (intent != null)
			{
				Microsoft.Maui.ApplicationModel.Platform.AppContext.StartActivity(intent);
			}
		}

		return Task.CompletedTask;
	}

	private bool IsPackageInstalled(string? packageName)
	{
		try
		{
#pragma warning disable CA1416
			// From API 33, GetPackageInfo takes a PackageInfoFlags object; older versions use the
			// int flag overload. Only whether the call throws matters; the returned info is
			// discarded.
			if (OperatingSystem.IsAndroidVersionAtLeast(33))
			{
				_packageManager.GetPackageInfo(packageName, PackageManager.PackageInfoFlags.Of((long)PackageInfoFlags.Activities));
			}
			else
			{
				_packageManager.GetPackageInfo(packageName, PackageInfoFlags.Activities);
			}
#pragma warning restore CA1416
			return true;
		}
		catch (PackageManager.NameNotFoundException)
		{
			// A missing package throws NameNotFoundException, which is logged at debug level as an
			// expected case. Any other error is logged as an error and also counts as not
			// installed.
			_logger.LogDebug("App {packageName} ist nicht installiert", packageName);
			return false;
		}
		catch (Exception ex)
		{
			_logger.LogError(ex, "Konnte nicht überprüfen ob die App {packageName} installiert ist.", packageName);
			return false;
		}
	}
}
