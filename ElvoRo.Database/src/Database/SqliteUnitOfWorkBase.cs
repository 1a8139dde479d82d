/*
 * Wraps a database context so that, per database path, only one unit of work exists at a time. The
 * constructor takes a process-wide semaphore for the context's path, and Dispose releases it. An
 * undisposed instance therefore makes later constructors on that path wait 60 seconds and then
 * throw. Repositories are created lazily and cached per entity type name for the instance's
 * lifetime. The transaction methods keep at most one open transaction at a time.
 */
using System.Collections.Concurrent;
using System.Diagnostics.CodeAnalysis;
using Common.Interfaces;


namespace ElvoRo.Database;
    public abstract class SqliteUnitOfWorkBase : IUnitOfWork
    {
        /// <summary>
        /// In milliseconds, so 60000 is 60 seconds.
        /// </summary>
        private const int _timeoutUnitOfWorkConcurrency = 60000;

        /// <summary>
        /// Unit of work concurrency protection key --> Multithreaded unit of work: every dbpath (--> Local or server) can only have one UnitOfWork socket isntance ongoing
        /// </summary>
        private static readonly ConcurrentDictionary<string, SemaphoreSlim> _lockUnitOfWork =
            new ConcurrentDictionary<string, SemaphoreSlim>();

    protected readonly ConcurrentDictionary<string, object> _repositories;
    protected readonly DatabaseContextBase _dbContext;

    public SqliteUnitOfWorkBase(DatabaseContextBase dbContext)
    {

        _dbContext = dbContext;
        //Concurrency protection
            //Per Database Path only one unit of work operation possible (--> Local and server) 
            var lockUnitOfWork = _lockUnitOfWork.GetOrAdd(_dbContext.DbPath, _ => new SemaphoreSlim(1, 1));

        System.Diagnostics.Debug.WriteLine($"{this.GetType().Name}: Wait for database locking to create unit of work instance.");
            // Wait returns false on timeout without taking the slot. Because the constructor then
            // throws, no instance exists that could release it.
            if (!lockUnitOfWork.Wait(_timeoutUnitOfWorkConcurrency))
            {
                throw new Exception($"Datenbank Concurency");
            }
        System.Diagnostics.Debug.WriteLine(
            $"{this.GetType().Name}: Unit of work instance created, database is locked.");

        _repositories = new ConcurrentDictionary<string, object>();
    }

    public void Dispose()
    {

        Dispose(true);
        GC.SuppressFinalize(this);
    }

    protected virtual void Dispose(bool disposing)
    {
        if (disposing)
        {
            // Looks the semaphore up again by the same DbPath key used in the constructor, freeing
            // the slot for the next waiting constructor.
            _lockUnitOfWork[_dbContext.DbPath].Release();
        }
    }

    public async Task<int> SaveChangesAsync(System.Threading.CancellationToken cancellationToken = default)
    {
        return await _dbContext.SaveChangesAsync(cancellationToken);
    }

    private Microsoft.EntityFrameworkCore.Storage.IDbContextTransaction _transaction;

    public async Task BeginTransactionAsync(System.Threading.CancellationToken cancellationToken = default)
    {
        // A second Begin reuses the already open transaction instead of starting a nested one.
        if (_transaction != null) return; //schon offen

        _transaction = await _dbContext.Database.BeginTransactionAsync(cancellationToken);
    }
        
    public async Task CommitTransactionAsync(CancellationToken ct = default)
    {
        // Saving first puts pending changes inside the transaction before it commits. With no
        // transaction open, this save alone persists them.
        await _dbContext.SaveChangesAsync(ct);

        if (_transaction == null)
            return;

        await _transaction.CommitAsync(ct);
        await _transaction.DisposeAsync();
        // Clearing the field lets BeginTransactionAsync open a fresh transaction afterwards.
        _transaction = null;
    }

    public async Task RollbackTransactionAsync(CancellationToken ct = default)
    {
        if (_transaction == null)
            return;

        await _transaction.RollbackAsync(ct);
        await _transaction.DisposeAsync();
        _transaction = null;
    }

    /// <summary>
    /// Gets customer specific database entities defined in customer solution class that extend Database context base.
    /// </summary>
    /// <typeparam name="TEntity"></typeparam>
    /// <returns></returns>
    public IGenericRepository<TEntity> Repository<[DynamicallyAccessedMembers(DynamicallyAccessedMemberTypes.All)] TEntity>() where TEntity : class, IEntityBase
    {
        var type = typeof(TEntity).Name;
        // The cache stores object, so dynamic converts the cached value back to
        // IGenericRepository<TEntity> at run time. Repeated calls for one type return the same
        // repository.
        return (dynamic)_repositories.GetOrAdd(type, x =>
        {
            var repository = new GenericRepository<TEntity>(_dbContext);

            return repository;
        });
    }

    public IGenericRepository<TEntity> RepositoryFromEntity<[DynamicallyAccessedMembers(DynamicallyAccessedMemberTypes.All)] TEntity>(TEntity t) where TEntity : class, IEntityBase
    {
        // The argument only lets the compiler infer TEntity; its value is never read.
        return Repository<TEntity>();
    }


}
