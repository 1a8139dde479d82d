/*
 * Shows short or long toasts at a fixed text size and remembers the most recently shown toast, so
 * that it can be dismissed.
 */
using CommunityToolkit.Maui.Alerts;
using ElvoRo.Interfaces;

namespace ElvoRo.Services.Core
{
    public class ToastService : IToastService
    {
        private Toast _lastToast;

        public void DismissLastToast()
        {
            _lastToast?.Dismiss();
        }

        public async Task LongToastAsync(string message)
        {
            await Toast(message, CommunityToolkit.Maui.Core.ToastDuration.Long);
        }

        public async Task ShortToastAsync(string message)
        {
            await Toast(message, CommunityToolkit.Maui.Core.ToastDuration.Short);
        }

        /// <summary>
        /// _lastToast is set only after Show completes. Until then, DismissLastToast still targets
        /// the previous toast.
        /// </summary>
        private async Task Toast(string message, CommunityToolkit.Maui.Core.ToastDuration duration)
        {
            var cts = new CancellationTokenSource();
            var fontSize = 14;
            var toast = new Toast { Duration = duration, Text = message, TextSize = fontSize };
            await toast.Show(cts.Token);
            _lastToast = toast;
        }
    }
}
