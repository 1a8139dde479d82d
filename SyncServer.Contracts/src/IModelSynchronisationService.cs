/*
 * Synchronisation workflow run over a unit of work: get a customer id, read last sync times keyed
 * by Guid, then synchronise app and service; the earlier results feed the later calls.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Common.Interfaces;

namespace SyncServer.Contracts.Interfaces;

public interface IModelSynchronisationService
{
    Task<Guid> GetCustomerIdAsync(IUnitOfWork unitOfWork);
    Task<Dictionary<Guid, string>> GetLastSyncTimeAsync(IUnitOfWork unitOfWork, Guid customerId);
    /// <summary>
    /// Yields an Exception as its result value, so callers inspect what it returns.
    /// </summary>
    Task<Exception> SynchronizeAppAsync(IUnitOfWork unitOfWork, Guid customerId, Dictionary<Guid, string> lastSyncTimes);
    /// <summary>
    /// Takes a unit-of-work factory and a shared exception list.
    /// </summary>
    Task<List<Type>> SynchronizeServiceAsync(Func<IUnitOfWork> unitOfWorkFactory, Guid customerId, List<Exception> exceptions);
}
