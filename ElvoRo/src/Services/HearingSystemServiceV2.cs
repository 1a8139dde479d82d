/*
 * Reads every hearing system row from the V2 database, as HearingSystemEntityV2, and maps the rows
 * to HearingSystem models. The caller supplies and disposes the unit of work, so this service
 * holds only the mapper.
 */
using Common.Interfaces;
using ElvoRo.Database.V2.Entities;
using ElvoRo.Interfaces;
using ElvoRo.Models;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Text.Json;
using System.Threading.Tasks;
using Mapster;
using MapsterMapper;
using Common;
using Plugin.Firebase.CloudMessaging;
using System.Collections.Concurrent;

namespace ElvoRo.Services
{
    //Db V2
    public class HearingSystemServiceV2 : IHearingSystemService
    {
        private readonly IMapperService _mapperService;

        public HearingSystemServiceV2(IMapperService mapperService)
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
            // No filter is passed, so every row that GetAllAsync returns from the
            // HearingSystemEntityV2 table is mapped and returned.
            var hearingSystemEntityList = await unitOfWork.Repository<HearingSystemEntityV2>().GetAllAsync();

            return _mapperService.Map<IList<HearingSystem>>(hearingSystemEntityList);
        }
    }
}
