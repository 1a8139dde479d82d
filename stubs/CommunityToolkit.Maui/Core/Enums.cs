// Stand-in for CommunityToolkit.Maui (not served here): enums and event arguments of the toolkit.
namespace CommunityToolkit.Maui.Core;

public enum ToastDuration
{
    Short,
    Long
}

public enum StatusBarStyle
{
    Default,
    LightContent,
    DarkContent
}

public class ExpandedChangedEventArgs(bool isExpanded) : EventArgs
{
    public bool IsExpanded { get; } = isExpanded;
}
