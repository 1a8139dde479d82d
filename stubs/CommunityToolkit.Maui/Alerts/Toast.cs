// Stand-in for CommunityToolkit.Maui (not served here): a short message the platform shows over
// the app. The platform stand-in listens to Shown and Dismissed.
using CommunityToolkit.Maui.Core;

namespace CommunityToolkit.Maui.Alerts;

public class Toast
{
    /// <summary>
    /// Raised when a toast is to be shown; the platform shows its text.
    /// </summary>
    public static event EventHandler<Toast>? Shown;

    /// <summary>
    /// Raised when a shown toast is taken away before its time.
    /// </summary>
    public static event EventHandler<Toast>? Dismissed;

    public string Text { get; set; } = string.Empty;

    public ToastDuration Duration { get; set; } = ToastDuration.Short;

    public double TextSize { get; set; } = 14;

    public Task Show(CancellationToken token = default)
    {
        token.ThrowIfCancellationRequested();
        Shown?.Invoke(this, this);
        return Task.CompletedTask;
    }

    public Task Dismiss(CancellationToken token = default)
    {
        token.ThrowIfCancellationRequested();
        Dismissed?.Invoke(this, this);
        return Task.CompletedTask;
    }
}
