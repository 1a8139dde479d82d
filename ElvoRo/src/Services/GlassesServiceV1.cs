/*
 * Returns the glasses stored in the V1 database as Glasses models, reading through a unit of work
 * that the caller supplies.
 */
using Common.Interfaces;
using ElvoRo.Entities.EO;
using ElvoRo.Interfaces;
using ElvoRo.Models;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace ElvoRo.Services
{
    //Db V1
    public class GlassesServiceV1 : IGlassesService
    {
        private readonly IMapperService _mapperService;

        public GlassesServiceV1(IMapperService mapperService)
        {
            _mapperService = mapperService;
        }

        public async Task<IList<Glasses>> GetGlassesListAsync(IUnitOfWork unitOfWork)
        {
            // The glasses sit inside one list entity. LINQ SingleOrDefault throws if more than one
            // such entity exists, and if none exists an empty list is used instead of null.
            var glassesEntityList =
                (await unitOfWork.Repository<GlassesListEntity>().GetAllAsync())
                .SingleOrDefault()?.EntityList ?? new List<GlassesEntity>();

            return _mapperService.Map<IList<Glasses>>(glassesEntityList);
        }
    }
}
