/*
 * Short and long toasts shown asynchronously, and dismissal of the most recent one.
 */
namespace ElvoRo.Interfaces;

public interface IToastService
{
    Task ShortToastAsync(string message);

    Task LongToastAsync(string message);

    void DismissLastToast();
}
