/*
 * Reads every audiogram entity through the caller's unit of work and maps the whole list to
 * audiogram models in one mapper call.
 */
using Common.Interfaces;
using ElvoRo.Interfaces;
using ElvoRo.Models;
using ElvoRo.Entities;

namespace ElvoRo.Services;

public class AudiogramServiceV1 : IAudiogramService
{
    private readonly IMapperService _mapperService;

    public AudiogramServiceV1(IMapperService mapperService)
    {
        _mapperService = mapperService;
    }
  
    /// <summary>
    /// No filtering or sorting happens here.
    /// </summary>
    public async Task<List<Audiogram>> GetAudiogramListAsync(IUnitOfWork unitOfWork)
    {
        List<AudiogramEntity> audiogramEntities = await unitOfWork.Repository<AudiogramEntity>().GetAllAsync();
        return _mapperService.Map<List<Audiogram>>(audiogramEntities);
    }
}
