/*
 * Loads the enterprise record from the V2 database, using EnterpriseEntityV2, and maps it to the
 * Enterprise model, or returns null when none is stored. GetEnterpriseAsync creates its own unit
 * of work through the injected factory and disposes it before returning.
 */
using Common;
using Common.Interfaces;
using ElvoRo.Database.V2.Entities;
using ElvoRo.Interfaces;
using ElvoRo.Models;
using Plugin.Firebase.CloudMessaging;
using System;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace ElvoRo.Services
{
    //Db V2
    public class EnterpriseServiceV2 : IEnterpriseService
    {
        private readonly IMapperService _mapperService;
        private readonly Func<IUnitOfWork> _unitOfWorkFactory;

        public EnterpriseServiceV2(IMapperService mapperService, Func<IUnitOfWork> unitOfWorkFactory)
        {
            _mapperService = mapperService;
            _unitOfWorkFactory = unitOfWorkFactory;
        }

        /// <summary>
        /// Gets the available enterprise info
        /// </summary>
        /// <returns>The enterprise info if found, null otherwise</returns>
        public async Task<Enterprise>? GetEnterpriseAsync()
        {
            // The using declaration keeps the unit of work alive until the awaited read and the
            // mapping are done.
            using var unitOfWork = _unitOfWorkFactory();
            var enterprise = await unitOfWork.Repository<EnterpriseEntityV2>().GetSingleOrDefaultAsync();
            // No stored enterprise means null is returned without calling the mapper.
            if (enterprise == null)
            {
                return null;
            }

            return _mapperService.Map<Enterprise>(enterprise);
        }
    }
}
