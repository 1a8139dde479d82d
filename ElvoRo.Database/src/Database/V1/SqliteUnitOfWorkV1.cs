/*
 * Unit of work bound to DatabaseContextV1, which it passes to SqliteUnitOfWorkBase without adding
 * any members.
 */
using Microsoft.EntityFrameworkCore;

namespace ElvoRo.Database.V1
{
    public class SqliteUnitOfWorkV1(DatabaseContextV1 dbContext) : SqliteUnitOfWorkBase(dbContext)
    {
    }
}
