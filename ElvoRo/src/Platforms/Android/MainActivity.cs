/*
 * Android entry activity for the MAUI app. It forwards launch intents and later intents to
 * Firebase Cloud Messaging, and on API 26 and above it creates a general notification channel.
 * Resume, new-intent and permission callbacks are passed on to MAUI's Platform helpers. With
 * SingleTop launch mode, an intent for the activity while it is on top arrives through OnNewIntent
 * rather than a new OnCreate.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using ElvoRo.Services;
using Microsoft.Extensions.Logging;
using Microsoft.Maui.ApplicationModel;
using Plugin.Firebase.CloudMessaging;

namespace ElvoRo.Platforms.Android;

[Activity(Theme = "@style/Maui.SplashTheme", MainLauncher = true, LaunchMode = LaunchMode.SingleTop,
		ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation | ConfigChanges.UiMode |
		                       ConfigChanges.ScreenLayout | ConfigChanges.SmallestScreenSize | ConfigChanges.Density,
		ScreenOrientation = ScreenOrientation.Portrait)]
public class MainActivity : MauiAppCompatActivity
{
	protected override void OnCreate(Bundle? savedInstanceState)
	{
		try
		{
			base.OnCreate(savedInstanceState);
			HandleIntent(Intent);
			CreateNotificationChannelIfNeeded();
		}
		catch (Exception ex)
		{
			// The error is logged and then rethrown, so a startup failure still ends the activity;
			// if the logger lookup returns null, nothing is logged.
			App.GetService<ILogger<App>>()?.LogError(ex, nameof(MainActivity) + "." + nameof(OnCreate));

			throw;
		}
	}

	/// <summary>
	/// Exceptions from the base post-create step are swallowed without logging, and the activity
	/// carries on.
	/// </summary>
	protected override void OnPostCreate(Bundle? savedInstanceState)
	{
		try
		{
			base.OnPostCreate(savedInstanceState);
		}
		catch
		{
			// ignored
		}
	}

	public override void OnPostCreate(Bundle? savedInstanceState, PersistableBundle? persistentState)
	{
		try
		{
			base.OnPostCreate(savedInstanceState, persistentState);
		}
		catch
		{
			// ignored
		}
	}

	protected override void OnResume()
	{
		base.OnResume();
		Platform.OnResume(this);
	}

	protected override void OnNewIntent(Intent? intent)
	{
		base.OnNewIntent(intent);
		Platform.OnNewIntent(intent);
		HandleIntent(intent);
	}

	private static void HandleIntent(Intent? intent)
	{
		if (intent != null)
		{
			FirebaseCloudMessagingImplementation.OnNewIntent(intent);
		}
	}

	private void CreateNotificationChannelIfNeeded()
	{
		// Notification channels exist only from API 26; on older versions this step is skipped.
		if (OperatingSystem.IsAndroidVersionAtLeast(26))
		{
			CreateNotificationChannel();
		}
	}

	private void CreateNotificationChannel()
	{
		// The channel id is the package name plus ".general". The same id is given to Firebase, so
		// its notifications are posted in this channel.
		var channelId = $"{PackageName}.general";
		var notificationManager =
			(NotificationManager?)GetSystemService(NotificationService);
		var channel = new NotificationChannel(channelId, "General", NotificationImportance.Default);
		notificationManager.CreateNotificationChannel(channel);

		FirebaseCloudMessagingImplementation.ChannelId = channelId;
	}

	public override void OnRequestPermissionsResult(int requestCode, string[] permissions,
		[GeneratedEnum] Permission[] grantResults)
	{
		// MAUI's Platform receives the result first, so permission requests made through MAUI that
		// are waiting on it can complete.
		Platform.OnRequestPermissionsResult(requestCode, permissions, grantResults);
		base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
	}
}
