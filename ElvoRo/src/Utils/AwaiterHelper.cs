/*
 * Shows or hides a waiting indicator on the current shell page, doing nothing when there is no
 * shell or the page doesn't implement IHaveAwaiter.
 */
using ElvoRo.Interfaces;

namespace ElvoRo.Utils;

public static class AwaiterHelper
{
    public static void HideAwaiter() => (Shell.Current?.CurrentPage as IHaveAwaiter)?.HideAwaiter();

    public static async Task DisplayAwaiterAsync()
    {
        if (Shell.Current?.CurrentPage is not IHaveAwaiter page) return;
        await page.DisplayAwaiterAsync();
    }
}
