/*
 * Pairs a weekday label with its opening-hours text; both are nullable strings.
 */
namespace ElvoRo.Models;

public class DailyOpeningHours
{
	public string? DayOfWeek { get; set; }
	public string? Hours { get; set; }
}
