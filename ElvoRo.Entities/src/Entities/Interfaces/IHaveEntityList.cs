/*
 * Exposes a settable list of TEntity items; TEntity must be a reference type.
 */
using System.Collections.Generic;

namespace ElvoRo.Entities.Interfaces
{
    public interface IHaveEntityList<TEntity> where TEntity : class
    {
        List<TEntity> EntityList { get; set; }
    }
}
