/*
 * Wraps an async validation function. ExecuteAsync awaits the function, passes the result to the
 * optional ValidationResultChanged callback and then returns it. If the function throws, the
 * exception propagates and the callback does not run.
 */
using ElvoRo.Interfaces;
using System;
using System.Threading.Tasks;

namespace ElvoRo.Utils;

public class ValidationCommand : IValidationCommand
{
    private readonly Func<Task<bool>> _validationFunction;

    public ValidationCommand(Func<Task<bool>> validationFunction)
    {
        _validationFunction = validationFunction;
    }

    public Action<bool>? ValidationResultChanged { get; set; }

    public async Task<bool> ExecuteAsync()
    {
        var result = await _validationFunction();
        ValidationResultChanged?.Invoke(result);
        return result;
    }
}
