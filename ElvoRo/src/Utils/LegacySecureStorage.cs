/*
 * Reads and removes values kept in the preferences store named by _alias, where each value is
 * Base64 text encrypted with a key from AndroidKeyStore. GetAsync decodes and decrypts
 * synchronously and wraps the result in an already completed task. Remove and RemoveAll touch only
 * the preferences entries. Errors are logged at information level and swallowed, so callers get an
 * empty string or false instead of an exception.
 */
using Android.Content;
using ElvoRo.Platforms.Android;
using Microsoft.Maui.Storage;
using System;
using System.Threading.Tasks;
using System.Security.Cryptography;
using Microsoft.Extensions.Logging;
using Microsoft.Maui.ApplicationModel;

namespace ElvoRo.Utils
{
	public class LegacySecureStorage
	{
		// based on https://devblogs.microsoft.com/xamarin/essentials-the-case-for-secure-storage/

		// IMPORTANT: this needs to be identical to the original classname, because we use it for storing the key in preferences
		internal static readonly string _alias = $"{AppInfo.PackageName}.xamarinessentials";

		/// <summary>
		/// Returns an empty string for a blank key, a missing entry, or a failure to decode or
		/// decrypt; the exception for a blank key only serves to reach the catch.
		/// </summary>
		public static Task<string> GetAsync(string key)
		{
			var decryptedValue = string.Empty;

			try
			{
				if (string.IsNullOrWhiteSpace(key))
				{
					throw new ArgumentNullException(nameof(key));
				}
				object locker = new();
				string encryptedBase64 = Preferences.Get(key, null, _alias);

				if (!string.IsNullOrEmpty(encryptedBase64))
				{
					var encryptedData = Convert.FromBase64String(encryptedBase64);

					lock (locker)
					{
						// The keystore is opened under the same alias that names the preferences
						// store.
						var keyStore = new AndroidKeyStore(Platform.AppContext, _alias, false);
						decryptedValue = keyStore.Decrypt(encryptedData);
					}
				}
			}
			catch (Exception e)
			{
				App.GetService<ILogger<App>>()?.LogInformation(e, "Error in LegacySecureStorage.GetAsync.");
            }

			return Task.FromResult(decryptedValue);
		}

		public static bool Remove(string key)
		{
			bool isRemoved = false;

			try
			{
				Preferences.Remove(key, _alias);
				// True only means Preferences.Remove did not throw; it does not show that the key
				// existed.
				isRemoved = true;
			}
			catch (Exception e)
			{
				App.GetService<ILogger<App>>()?.LogInformation(e, "Error in LegacySecureStorage.Remove.");
			}

			return isRemoved;
		}

		public static void RemoveAll()
		{
			try
			{
				Preferences.Clear(_alias);
			}
			catch (Exception e)
			{
				App.GetService<ILogger<App>>()?.LogInformation(e, "Error in LegacySecureStorage.RemoveAll.");
			}
		}
	}
}
