/*
 * Runs a delegate inside a transaction, passing it the unit of work, optionally returning its
 * result.
 */
using Common.Interfaces;

namespace ElvoRo.Interfaces;

public interface ITransactionService
{
    Task ExecuteTaskInTransactionAsync(
        Func<IUnitOfWork, Task> action);

    Task<TResult> ExecuteTaskInTransactionAsync<TResult>(
        Func<IUnitOfWork, Task<TResult>> task);
}
