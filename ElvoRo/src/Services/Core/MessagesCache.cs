/*
 * Static lists, shared process-wide, holding customer and branch messages plus the ids of read
 * messages.
 */
using ElvoRo.Models;

namespace ElvoRo.Services.Core;

public static class MessagesCache
{
	public static List<Message> CustomerMessages { get; set; } = new List<Message>();


	public static List<Message> BranchMessages { get; set; } = new List<Message>();

	public static readonly List<Guid> ReadMessageIds = new List<Guid>();
}
