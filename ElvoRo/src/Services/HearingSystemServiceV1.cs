/*
 * Reads every hearing system row from the V1 database and maps the rows to HearingSystem models.
 * The caller supplies the unit of work, so this service keeps no database state of its own, only
 * the mapper.
 */
using Common.Interfaces;
using ElvoRo.Interfaces;
using ElvoRo.Models;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System;
using Mapster;
using MapsterMapper;
using Common;
using Plugin.Firebase.CloudMessaging;
using ElvoRo.Entities;

namespace ElvoRo.Services
{
    //Db V1
    public class HearingSystemServiceV1 : IHearingSystemService
    {
        private readonly IMapperService _mapperService;

        public HearingSystemServiceV1(IMapperService mapperService)
        {
            _mapperService = mapperService;
        }

        /// <summary>
        /// Gets all hearing system
        /// </summary>
        /// <param name="unitOfWork">Unit of work instance</param>
        /// <returns>A list of hearing system</returns>
        public async Task<IList<HearingSystem>> GetAllHearingSystemsAsync(IUnitOfWork unitOfWork)
        {
            // No filter is passed, so the result is whatever GetAllAsync returns for the whole
            // HearingSystemEntity table.
            var hearingSystemEntityList = await unitOfWork.Repository<HearingSystemEntity>().GetAllAsync();
            return _mapperService.Map<IList<HearingSystem>>(hearingSystemEntityList);
        }
    }
}
