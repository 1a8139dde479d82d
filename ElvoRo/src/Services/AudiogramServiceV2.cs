/*
 * Loads all audiogram entities from the caller's unit of work and hands the complete list to the
 * mapper, which returns the audiogram model list.
 */
using Common.Interfaces;
using ElvoRo.Interfaces;
using ElvoRo.Models;
using ElvoRo.Database.V2.Entities;

namespace ElvoRo.Services;

public class AudiogramServiceV2 : IAudiogramService
{
    private readonly IMapperService _mapperService;

    public AudiogramServiceV2(IMapperService mapperService)
    {
        _mapperService = mapperService;
    }

    /// <summary>
    /// Nothing is filtered or sorted in between.
    /// </summary>
    public async Task<List<Audiogram>> GetAudiogramListAsync(IUnitOfWork unitOfWork)
    {
        List<AudiogramEntityV2> audiogramEntities = await unitOfWork.Repository<AudiogramEntityV2>().GetAllAsync();
        return _mapperService.Map<List<Audiogram>>(audiogramEntities);
    }
}
