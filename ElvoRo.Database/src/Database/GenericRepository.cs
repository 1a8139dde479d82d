/*
 * Provides generic Entity Framework Core data access for one entity type, with every method
 * working through the single injected DbContext. Read methods start from the entity's set and add
 * an optional filter or filters, then eager-loaded navigations, then ordering and paging, before
 * running the query asynchronously. Insert and delete methods only stage changes in the context's
 * change tracker and never call SaveChanges, so the caller must save the context for them to
 * persist. The delete-by-id methods first load matching entities through the read path and then
 * stage each removal through Delete.
 */
using System.Diagnostics.CodeAnalysis;
using System.Linq.Expressions;
using Common.Interfaces;
using Microsoft.EntityFrameworkCore;

namespace ElvoRo.Database
{
    /// <summary>
    /// The trimming attribute keeps all members of TEntity, and the IEntityBase constraint supplies
    /// the Id that GetAsync and the delete-by-id methods match on.
    /// </summary>
    public class GenericRepository<
        [DynamicallyAccessedMembers(DynamicallyAccessedMemberTypes.All)] TEntity>(DbContext context)
        : IGenericRepository<TEntity>
        where TEntity : class, IEntityBase
    {
        /// <summary>
        /// Every method uses this one context, so inserts and deletes staged by several calls all
        /// go into the same change tracker.
        /// </summary>
        private readonly DbContext _dbContext = context;

        /// <summary>
        /// Range is read as (skip, take): for example (20, 10) skips 20 rows and returns the next
        /// 10, so rows 21 to 30.
        /// </summary>
        public async Task<List<TEntity>> GetAllAsync(
            Expression<Func<TEntity, bool>>? filter = null,
            Func<IQueryable<TEntity>, IOrderedQueryable<TEntity>>? orderBy = null,
            IEnumerable<Expression<Func<TEntity, object>>>? includeProperties = null,
            Tuple<int, int>? range = null
        )
        {
            IQueryable<TEntity> query = _dbContext.Set<TEntity>();

            query = TryIncludeFilter(filter, query);

            query = TryIncludeProperties(includeProperties, query);

            if (orderBy is not null)
            {
                query = orderBy(query);
            }

            // Paging comes after ordering so Skip and Take count rows in the caller's order;
            // without orderBy the page has no defined order.
            if (range is not null)
            {
                query = query.Skip(range.Item1).Take(range.Item2);
            }

            var result = await query.ToListAsync();

            return result;
        }

        /// <summary>
        /// AddAsync only marks the entity as Added; no row is written until the context is saved.
        /// </summary>
        public async Task InsertAsync(TEntity entity)
        {
            await _dbContext.Set<TEntity>().AddAsync(entity);
        }

        public async Task<bool> TryDeleteAsync(Guid id)
        {
            // GetAsync gives null when no row has this Id, and that null is what makes this method
            // return false.
            var entity = await GetAsync(id);
            if (entity is not null)
            {
                Delete(entity);
                return true;
            }

            return false;
        }

        public void Delete(TEntity entity)
        {
            // Attaching a detached entity puts it under tracking first, so Remove then stages it
            // as Deleted.
            if (_dbContext.Entry(entity).State == EntityState.Detached)
            {
                _dbContext.Set<TEntity>().Attach(entity);
            }

            _dbContext.Set<TEntity>().Remove(entity);
        }

        public async Task<int> GetMaxAsync(Expression<Func<TEntity, int?>> selector)
        {
            // Max over a nullable selector yields null for an empty set, so an empty table or one
            // with all-null values returns 0.
            var max = await _dbContext.Set<TEntity>().MaxAsync(selector);
            return max.GetValueOrDefault();
        }

        public async Task<bool> AnyAsync(Expression<Func<TEntity, bool>> filter)
        {
            var any = await _dbContext.Set<TEntity>().AnyAsync(filter);
            return any;
        }

        public async Task<int> GetCountAsync(Expression<Func<TEntity, bool>>? filter = null, IEnumerable<Expression<Func<TEntity, object>>>? includeProperties = null)
        {
            IQueryable<TEntity> query = _dbContext.Set<TEntity>();

            query = TryIncludeFilter(filter, query);

            query = TryIncludeProperties(includeProperties, query);

            return await query.CountAsync();
        }

        public async Task<TEntity> GetAsync(
            Guid id,
            IEnumerable<Expression<Func<TEntity, object>>>? includeProperties = null
        )
        {
            IQueryable<TEntity> query = _dbContext.Set<TEntity>();

            query = TryIncludeProperties(includeProperties, query);

            // SingleOrDefaultAsync returns null when no row matches and throws if more than one
            // row has the same Id.
            var result = await query.SingleOrDefaultAsync(x => x.Id == id);

            return result;
        }

        public async Task<TEntity?> GetSingleOrDefaultAsync(Expression<Func<TEntity, bool>>? filters = null, IEnumerable<Expression<Func<TEntity, object>>>? includeProperties = null)
        {
            IQueryable<TEntity> query = _dbContext.Set<TEntity>();

            query = TryIncludeFilter(filters, query);

            query = TryIncludeProperties(includeProperties, query);

            // This throws if the query finds more than one row, so with no filter the table may
            // hold at most one row.
            var result = await query.SingleOrDefaultAsync();

            return result;
        }

        public async Task<TEntity?> GetFirstOrDefaultAsync(Expression<Func<TEntity, bool>>? filters = null, IEnumerable<Expression<Func<TEntity, object>>>? includeProperties = null)
        {
            IQueryable<TEntity> query = _dbContext.Set<TEntity>();

            query = TryIncludeFilter(filters, query);

            query = TryIncludeProperties(includeProperties, query);

            // There is no ordering here, so when several rows match, which one comes first is not
            // fixed.
            return await query.FirstOrDefaultAsync();
        }

        public async Task<List<TResult>> SelectAsync<TResult>(Expression<Func<TEntity, TResult>> selector,
            Expression<Func<TEntity, bool>>? filter = null)
        {
            IQueryable<TEntity> query = _dbContext.Set<TEntity>();

            query = TryIncludeFilter(filter, query);

            // The projection runs in the query, so only the selected values are loaded rather than
            // whole entities.
            var result = await query.Select(selector).ToListAsync();

            return result;
        }

        public async Task<List<TResult>> SelectWithFiltersAsync<TResult>(Expression<Func<TEntity, TResult>> selector,
            IEnumerable<Expression<Func<TEntity, bool>>>? filters = null)
        {
            IQueryable<TEntity> query = _dbContext.Set<TEntity>();

            // Each filter becomes its own Where, so a row is kept only if it passes all of them.
            query = TryIncludeFilters(filters, query);

            var result = await query.Select(selector).ToListAsync();

            return result;
        }

        public async Task<List<TEntity>> GetAllWithFilterListAsync(
            IEnumerable<Expression<Func<TEntity, bool>>>? filters = null,
            Func<IQueryable<TEntity>, IOrderedQueryable<TEntity>>? orderBy = null,
            IEnumerable<Expression<Func<TEntity, object>>>? includeProperties = null,
            Tuple<int, int>? range = null
        )
        {
            IQueryable<TEntity> query = _dbContext.Set<TEntity>();

            query = TryIncludeFilters(filters, query);

            query = TryIncludeProperties(includeProperties, query);

            if (orderBy is not null)
            {
                query = orderBy(query);
            }

            if (range is not null)
            {
                query = query.Skip(range.Item1).Take(range.Item2);
            }

            var result = await query.ToListAsync();

            return result;
        }

        public async Task InsertRangeAsync(
            IEnumerable<TEntity> entities,
            List<string>? propertiesToInclude = null,
            List<string>? propertiesToExclude = null,
            CancellationToken cancellationToken = default
        )
        {
            // Entities are staged one at a time through InsertAsync, each only marked as Added in
            // the tracker.
            foreach (var entity in entities)
            {
                await InsertAsync(entity);
            }
        }

        public async Task<bool> TryDeleteRangeAsync(IEnumerable<Guid> ids)
        {
            // The Contains call over ids is turned into a set-membership test in the query,
            // loading only the matching entities.
            var entities = await GetAllAsync(filter: x => ids.Contains(x.Id));

            var changed = false;
            foreach (var entity in entities)
            {
                Delete(entity);
                // Changed becomes true as soon as one entity is staged, so the result is false
                // only when no Id matched a row.
                changed |= true;
            }

            return changed;
        }

        public void DeleteRange(IEnumerable<TEntity> entities)
        {
            foreach (var entity in entities)
            {
                // Going through Delete means detached entities are attached before removal.
                Delete(entity);
            }
        }

        public async Task<int> GetCountWithFilterListAsync(IEnumerable<Expression<Func<TEntity, bool>>>? filters = null, IEnumerable<Expression<Func<TEntity, object>>>? includeProperties = null)
        {
            IQueryable<TEntity> query = _dbContext.Set<TEntity>();

            query = TryIncludeFilters(filters, query);

            query = TryIncludeProperties(includeProperties, query);

            // Includes do not change which rows are counted here, only how the query is built.
            return await query.CountAsync();
        }

        private static IQueryable<TEntity> TryIncludeFilter(Expression<Func<TEntity, bool>>? filter,
            IQueryable<TEntity> query)
        {
            if (filter is not null)
            {
                // With a null filter the query is returned unchanged, so every row stays.
                query = query.Where(filter);
            }

            return query;
        }

        private static IQueryable<TEntity> TryIncludeFilters(IEnumerable<Expression<Func<TEntity, bool>>>? filters,
            IQueryable<TEntity> query)
        {
            if (filters is not null)
            {
                // Chained Where calls combine as a logical AND; an empty list leaves the query
                // unchanged.
                foreach (var filter in filters)
                {
                    query = query.Where(filter);
                }
            }

            return query;
        }

        private static IQueryable<TEntity> TryIncludeProperties(
            IEnumerable<Expression<Func<TEntity, object>>>? includeProperties,
            IQueryable<TEntity> query)
        {
            if (includeProperties is not null)
            {
                foreach (var includeProperty in includeProperties)
                {
                    // Each expression adds one Include, so for example two expressions eager-load
                    // two navigations in the same query.
                    query = query.Include(includeProperty);
                }
            }

            return query;
        }
    }
}
