/*
 * Query and change contract for one entity type, obtained per type from IUnitOfWork.Repository, so
 * the repositories of one unit of work share its session and one SaveChangesAsync stores their
 * inserts and deletes together. Queries take optional LINQ filter expressions, an ordering
 * function and include expressions.
 */
using System.Linq.Expressions;

namespace Common.Interfaces;

/// <summary>
/// Reads and tracked writes on one entity set; nothing is stored until the unit of work saves.
/// </summary>
public interface IGenericRepository<TEntity> where TEntity : class, IEntityBase
{
    Task<List<TEntity>> GetAllAsync(
        Expression<Func<TEntity, bool>>? filter = null,
        Func<IQueryable<TEntity>, IOrderedQueryable<TEntity>>? orderBy = null,
        IEnumerable<Expression<Func<TEntity, object>>>? includeProperties = null,
        Tuple<int, int>? range = null);

    /// <summary>
    /// Takes the same parameters as GetAllAsync, except that it accepts several filter expressions
    /// instead of one.
    /// </summary>
    Task<List<TEntity>> GetAllWithFilterListAsync(
        IEnumerable<Expression<Func<TEntity, bool>>>? filterList = null,
        Func<IQueryable<TEntity>, IOrderedQueryable<TEntity>>? orderBy = null,
        IEnumerable<Expression<Func<TEntity, object>>>? includeProperties = null,
        Tuple<int, int>? range = null);

    /// <summary>
    /// Unlike the two OrDefault lookups, the result type is not nullable, so callers treat the
    /// entity for the id as present.
    /// </summary>
    Task<TEntity> GetAsync(Guid id, IEnumerable<Expression<Func<TEntity, object>>>? includeProperties = null);

    Task<TEntity?> GetSingleOrDefaultAsync(Expression<Func<TEntity, bool>>? filters = null, IEnumerable<Expression<Func<TEntity, object>>>? includeProperties = null);

    /// <summary>
    /// MessageServiceV1 calls this without a filter to take the one list container stored in a
    /// table.
    /// </summary>
    Task<TEntity?> GetFirstOrDefaultAsync(Expression<Func<TEntity, bool>>? filters = null, IEnumerable<Expression<Func<TEntity, object>>>? includeProperties = null);

    Task<int> GetCountAsync(Expression<Func<TEntity, bool>>? filter = null, IEnumerable<Expression<Func<TEntity, object>>>? includeProperties = null);

    Task<List<TResult>> SelectAsync<TResult>(Expression<Func<TEntity, TResult>> selector, Expression<Func<TEntity, bool>>? filter = null);

    Task InsertAsync(TEntity entity);

    void Delete(TEntity entity);

    void DeleteRange(IEnumerable<TEntity> entities);
}
