/*
 * Shows an awaiter asynchronously and hides it synchronously; visible only inside this assembly.
 */
namespace ElvoRo.Interfaces;

internal interface IHaveAwaiter
{
    void HideAwaiter();

    Task DisplayAwaiterAsync();
}
