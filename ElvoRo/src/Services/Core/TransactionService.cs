using Common.Interfaces;
using ElvoRo.Interfaces;
using Microsoft.Extensions.Logging;

namespace ElvoRo.Services.Core
{
    public class TransactionService : ITransactionService
    {
        /// <summary>
        /// Synchronisiert nur Datenbanktransaktionen.
        /// Die restlichen Prozesse sind nicht synchronisiert.
        /// AndroidSqliteConnection im V2 ist nicht threadsafe. (Database 'ElvoRoV2.db': access from more than one thread concurrently).
        /// Es wurde getestet: Mehrere Transaktionen nacheinander funktionieren.
        /// </summary>
        private static readonly SemaphoreSlim _lockTransaction = new SemaphoreSlim(1);

        protected readonly ILogger _logger;
        protected readonly Func<IUnitOfWork> _unitOfWorkFactory;

        public TransactionService(ILogger<TransactionService> logger, Func<IUnitOfWork> unitOfWorkFactory)
        {
            _logger = logger;
            _unitOfWorkFactory = unitOfWorkFactory;
        }

        /// <summary>
        /// How long a caller waits for the lock before an exception is thrown.
        /// </summary>
        public int MaxWaitingTimeoutInseconds { get; set; } = 60;

        /// <summary>
        /// Convenience overload that returns a dummy result, so both overloads share the same lock.
        /// </summary>
        public async Task ExecuteTaskInTransactionAsync(Func<IUnitOfWork, Task> action)
        {
            await ExecuteTaskInTransactionAsync(async (IUnitOfWork unitOfWork) =>
            {
                await action(unitOfWork);
                return true;
            });
        }

        // NOTE: Man übergibt gerne Dbxyz-Models aus der Datenbank, damit man auch außerhalb der Transaktion noch zugriff auf
        // geladene Entities und deren Navigations hat.
        public async Task<TResult> ExecuteTaskInTransactionAsync<TResult>(Func<IUnitOfWork, Task<TResult>> action)
        {
            var lockTaken = false;
            try
            {
                // This is an asynchronous wait, so the calling thread is not held while the lock is busy;
                // on the UI thread the screen stays responsive until the lock is free or the timeout passes.
                lockTaken = await _lockTransaction.WaitAsync(TimeSpan.FromSeconds(MaxWaitingTimeoutInseconds));
                if (!lockTaken)
                {
                    // Thrown inside the try while lockTaken is false, so finally does not release
                    // a lock this call does not hold.
                    throw new Exception($"Timeout Waiting for Transaction-Lock");
                }

                using (var unitOfWork = _unitOfWorkFactory())
                {
                    try
                    {
                        // The order is begin, action, save, commit; any failure, including one in
                        // save or commit, rolls back and rethrows.
                        await unitOfWork.BeginTransactionAsync();
                        var result = await action(unitOfWork);
                        await unitOfWork.SaveChangesAsync();
                        await unitOfWork.CommitTransactionAsync();
                        return result;
                    }
                    catch (Exception exception)
                    {
                        _logger?.LogError(exception, "Rollback transaction");
                        // The exception is rethrown after rollback, so callers see the original
                        // error.
                        await unitOfWork?.RollbackTransactionAsync();
                        throw;
                    }
                }
            }
            finally
            {
                if (lockTaken)
                {
                    _lockTransaction.Release();
                }
            }
        }
    }
}
