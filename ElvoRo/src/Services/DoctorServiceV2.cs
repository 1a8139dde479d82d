using Common.Interfaces;
using ElvoRo.Database.V2.Entities;
using ElvoRo.Interfaces;
using ElvoRo.Models;
using ElvoRo.Models.SubModels;
using System.Linq.Expressions;
using EntitySubModels = ElvoRo.Database.V2.Entities.SubEntities;
using System.ComponentModel.DataAnnotations;
using MapsterMapper;
using Common;
using System.Linq;
using System;
using System;
using Plugin.Firebase.CloudMessaging;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;

namespace ElvoRo.Services
{
    //Db V2
    public class DoctorServiceV2 : IDoctorService
    {
        private readonly Func<IUnitOfWork> _unitOfWorkFactory;
        private readonly IMapperService _mapperService;

        /// <summary>
        /// Serves reads against the V2 database schema. The lookup steps match the V1 service, but
        /// V2 can hold several doctors of the same type.
        /// </summary>
        public DoctorServiceV2(Func<IUnitOfWork> unitOfWorkFactory, IMapperService mapperService)
        {
            _unitOfWorkFactory = unitOfWorkFactory;
            _mapperService = mapperService;
        }

        /// <summary>
        /// Gets the patient doctor data
        /// </summary>
        /// <param name="doctorType">The doctor type, enum DoctorType: Ear nose throat specialist (FNO), Audiology (AUDIOLOGY)</param>
        /// <returns>The doctor data.</returns>
        public async Task<Doctor> GetDoctorAsync(DoctorType doctorType)
        {
            using var unitOfWork = _unitOfWorkFactory();
            return await GetDoctorAsync(unitOfWork, doctorType);
        }

        /// <summary>
        /// Gets the patient doctor data
        /// </summary>
        /// <param name="unitOfWork">Unit of work instance</param>
        /// <param name="doctorType">The doctor type, enum DoctorType: Ear nose throat specialist (FNO), Audiology (AUDIOLOGY)</param>
        /// <returns>The doctor data.</returns>
        public async Task<Doctor>? GetDoctorAsync(IUnitOfWork unitOfWork, DoctorType doctorType)
        {
            var customer = await unitOfWork.Repository<CustomerEntityV2>().GetSingleOrDefaultAsync();
            // Cast by numeric value, so the model enum and the V2 entity enum must stay aligned.
            var doctorTypeEntity = (EntitySubModels.DoctorType)(int)doctorType;
            
            // This is a deferred query over the customer's doctor links. It is read again by Any()
            // and by the repository filter below.
            var doctorIds = customer?.Doctors
                .Where(x => x.DoctorType == doctorTypeEntity)
                .Select(x => x.DoctorId);

            // Returns null both when there is no customer and when the customer has no doctor of
            // this type.
            if (doctorIds == null || !doctorIds.Any())
            {
                return null;
            }

            // When several non-deleted doctors match, the one most recently updated from the
            // server wins. If all of them are deleted, this yields null.
            var doctorEntity = (await unitOfWork.Repository<DoctorEntityV2>()
                .GetAllAsync(x => doctorIds.Contains(x.Id) && !x.IsDeleted))
                .OrderByDescending(x => x.UpdatedFromServerAt)
                .FirstOrDefault();

            return _mapperService.Map<Doctor>(doctorEntity);
        }
    }
}
