/*
 * Queues actions on the current application's dispatcher, which must not be null.
 */
using ElvoRo.Interfaces;
using Microsoft.Maui.Controls;

namespace ElvoRo.Utils;

public class DispatcherWrapper : IDispatcherWrapper
{
    public void Dispatch(Action action)
    {
        Application.Current!.Dispatcher.Dispatch(action);
    }
}
