/*
 * Post box tabs: inbox is zero and the default, sent is one.
 */
namespace ElvoRo.Models;

public enum PostBoxTab
{
	InBox = 0,
	Sent = 1
}
