/*
 * Reads the glasses list through a caller-supplied unit of work.
 */
using Common.Interfaces;
using ElvoRo.Models;

namespace ElvoRo.Interfaces;

public interface IGlassesService
{
    Task<IList<Glasses>> GetGlassesListAsync(IUnitOfWork unitOfWork);
}
