/*
 * Command whose asynchronous execution reports a bool outcome.
 */
namespace ElvoRo.Interfaces;

public interface IValidationCommand
{
    Task<bool> ExecuteAsync();
}
