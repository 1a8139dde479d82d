/*
 * Reads the hearing-system list through a caller-supplied unit of work.
 */
using Common.Interfaces;
using ElvoRo.Models;

namespace ElvoRo.Interfaces;

public interface IHearingSystemService
{
    Task<IList<HearingSystem>> GetAllHearingSystemsAsync(IUnitOfWork unitOfWork);
}
