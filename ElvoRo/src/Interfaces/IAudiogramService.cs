/*
 * Loads audiograms as a list, reading through the unit of work the caller supplies.
 */
using Common.Interfaces;
using ElvoRo.Models;

namespace ElvoRo.Interfaces;

public interface IAudiogramService
{
    Task<List<Audiogram>> GetAudiogramListAsync(IUnitOfWork unitOfWork);
}
