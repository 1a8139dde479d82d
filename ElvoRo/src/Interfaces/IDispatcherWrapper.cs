/*
 * Hands an action to a dispatcher through a single-method interface.
 */
namespace ElvoRo.Interfaces;

public interface IDispatcherWrapper
{
    void Dispatch(Action action);
}
