/*
 * Returns every glasses row from the V2 database as Glasses models, using a unit of work that the
 * caller creates and disposes.
 */
using Common.Interfaces;
using ElvoRo.Database.V2.Entities;
using ElvoRo.Interfaces;
using ElvoRo.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ElvoRo.Services
{
    //Db V2
    public class GlassesServiceV2 : IGlassesService
    {
        private readonly IMapperService _mapperService;

        public GlassesServiceV2(IMapperService mapperService)
        {
            _mapperService = mapperService;
        }

        public async Task<IList<Glasses>> GetGlassesListAsync(IUnitOfWork unitOfWork)
        {
            // Each GlassesEntityV2 row maps to one Glasses item.
            var glassesEntityList = await unitOfWork.Repository<GlassesEntityV2>().GetAllAsync();

            return _mapperService.Map<IList<Glasses>>(glassesEntityList);
        }
    }
}
