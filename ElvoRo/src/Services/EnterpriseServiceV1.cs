/*
 * Loads the enterprise record from the V1 database and maps it to the Enterprise model, or returns
 * null when none is stored. GetEnterpriseAsync needs no caller-supplied unit of work. It creates
 * its own through the injected factory and disposes it before returning.
 */
using Common.Interfaces;
using ElvoRo.Entities;
using ElvoRo.Interfaces;
using ElvoRo.Models;
using Mapster;
using MapsterMapper;
using System.Threading.Tasks;
using Plugin.Firebase.CloudMessaging;
using System;
using Common;
using System.Linq.Expressions;

namespace ElvoRo.Services
{
    //Db V1
    public class EnterpriseServiceV1 : IEnterpriseService
    {
        private readonly IMapperService _mapperService;
        private readonly Func<IUnitOfWork> _unitOfWorkFactory;

        public EnterpriseServiceV1(IMapperService mapperService, Func<IUnitOfWork> unitOfWorkFactory)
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
            // The using declaration disposes the unit of work when the method ends, after the
            // awaited read has finished.
            using var unitOfWork = _unitOfWorkFactory();
            var enterprise = await unitOfWork.Repository<EnterpriseEntity>().GetSingleOrDefaultAsync();
            // An empty table returns null here instead of passing null on to the mapper.
            if (enterprise == null)
            {
                return null;
            }

            return _mapperService.Map<Enterprise>(enterprise);
        }
    }
}
