/*
 * Opens the device's mail handler with a mailto URI for the address. Blank addresses do nothing,
 * and launch failures are logged, not thrown.
 */
using Microsoft.Extensions.Logging; 
using System;
using System.Threading.Tasks;
using Microsoft.Maui.ApplicationModel.Communication;

namespace ElvoRo.Utils;

public static class MailHelper
{
	public static async Task SendMailAsync(string mail, ILogger? logger)
	{
		if (string.IsNullOrWhiteSpace(mail))
		{
			return;
		}

		try
		{
			await Launcher.OpenAsync(new Uri($"mailto:{mail}"));
		}
		catch (Exception ex)
		{
			logger?.LogError(ex, "Cannot sent mail (no E-Mail Client?).");
		}
	}
}
