/*
 * Appointment data for one calendar entry, with a command that uses Shell navigation to open the
 * detail page for this appointment, passing AppointmentId as a query parameter.
 */
using System.Windows.Input;
using ElvoRo.Utils;
using ElvoRo.Views;

namespace ElvoRo.Models;

public class Appointment
{
	public Appointment()
	{
		OpenTerminDetailsCommand = new Command(async () =>
		{
			await OpenTerminDetailsAsync();
		});
	}

	public Guid AppointmentId { get; set; }
	public Guid BranchId { get; set; }
	public string Title { get; set; }
	public DateTime Start { get; set; }
	public DateTime End { get; set; }
	public bool AllDay { get; set; }
	public string Address { get; set; }

	/// <summary>
	/// On iOS both margins are zero; elsewhere a -3 bottom or top margin shifts the element 3 units
	/// toward its neighbour.
	/// </summary>
	public Thickness MarginLineUp => DeviceInfo.Platform == DevicePlatform.iOS ? new Thickness(0, 0, 0, 0) : new Thickness(0, 0, 0, -3);
	public Thickness MarginLineDown => DeviceInfo.Platform == DevicePlatform.iOS ? new Thickness(0, 0, 0, 0) : new Thickness(0, -3, 0, 0);

	public ICommand OpenTerminDetailsCommand { get; }

	private async Task OpenTerminDetailsAsync()
	{
		// Builds a route such as "MeinTerminPage?appointmentId=<guid>", so the page must be
		// reachable under its class name.
		await Shell.Current.GoToAsync(nameof(MeinTerminPage) + $"?appointmentId={AppointmentId}");
	}
}
