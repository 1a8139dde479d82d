/*
 * Fetches next and historical service plans relative to a caller-supplied UTC time, through a unit
 * of work.
 */
using Common.Interfaces;
using ElvoRo.Models;
using ElvoRo.Models.SubModels;

namespace ElvoRo.Interfaces;

public interface IServiceplanService
{
    Task<IList<Serviceplan>> GetNextServiceplansAsync(IUnitOfWork unitOfWork, DateTime utcNow);

    Task<IList<Serviceplan>> GetServiceplansHistoryAsync(IUnitOfWork unitOfWork, DateTime utcNow);
}
