/*
 * Provides an abstract EF Core context that opens SQLite through a connection manager built from
 * an optional password and path, and caches contexts statically by path so each path shares one
 * instance. The V1 and V2 getters return the cached context or create one. When both arguments are
 * null, they only look up the default path. ReleaseDatabaseContext takes a context out of the
 * cache and disposes it.
 */
using ElvoRo.Database.V1;
using ElvoRo.Database.V2;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Concurrent;

namespace ElvoRo.Database;

public abstract class DatabaseContextBase : DbContext
{
    protected readonly SqlLiteConnectionManager _connectionManager;
    private bool _disposed = false;

    /// <summary>
    /// Keyed by path, with a null path stored under SqlLiteConnectionManager.DefaultPath.
    /// </summary>
    private static readonly ConcurrentDictionary<string, DatabaseContextBase> _dbContexts = [];

    public abstract string DbPath { get; }

    protected DatabaseContextBase() : this(null, null)
    { }

    protected DatabaseContextBase(string password = null, string path = null)
    {
        this._connectionManager = new SqlLiteConnectionManager(password, path);
    }

    public static DatabaseContextV1 GetDatabaseContextV1(string password, string path)
    {
        if (password == null && path == null)
            return (DatabaseContextV1)_dbContexts.GetOrAdd(SqlLiteConnectionManager.DefaultPath, _ => throw new NullReferenceException("Datenbank nicht initializiert!"));

        // If the path is already cached, the password is ignored and the existing instance is
        // returned.
        return (DatabaseContextV1)_dbContexts.GetOrAdd(path ?? SqlLiteConnectionManager.DefaultPath, _ => new DatabaseContextV1(password, path));
    }

    public static DatabaseContextV2 GetDatabaseContextV2(string password, string path)
    {
        if (password == null && path == null)
            return (DatabaseContextV2)_dbContexts.GetOrAdd(SqlLiteConnectionManager.DefaultPath, _ => throw new NullReferenceException("Datenbank nicht initializiert!"));

        return (DatabaseContextV2)_dbContexts.GetOrAdd(path ?? SqlLiteConnectionManager.DefaultPath, _ => new DatabaseContextV2(password, path));
    }

    public static void ReleaseDatabaseContext(string path)
    {
        // An unknown path is a no-op.
        if (_dbContexts.TryRemove(path, out var context)) context.Dispose();
    }

    public override void Dispose()
    {
        base.Dispose();

        if (!this._disposed)
        {
            this._disposed = true;

            GC.SuppressFinalize(this);
        }
    }

    protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
    {
        // Options supplied from outside take precedence over the managed connection.
        if (optionsBuilder.IsConfigured) return;

        optionsBuilder.UseSqlite(this._connectionManager.GetConnection());
    }
}
