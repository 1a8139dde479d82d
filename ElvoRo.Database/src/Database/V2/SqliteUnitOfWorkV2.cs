
/*
 * Supplies DatabaseContextV2 to SqliteUnitOfWorkBase and adds no behaviour of its own.
 */
namespace ElvoRo.Database.V2
{
    public class SqliteUnitOfWorkV2 : SqliteUnitOfWorkBase
    {
        public SqliteUnitOfWorkV2(DatabaseContextV2 dbContext) : base(dbContext)
        {
        }
    }
}
