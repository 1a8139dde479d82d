using Common.Interfaces;
using ElvoRo.Entities;
using ElvoRo.Interfaces;
using ElvoRo.Models;
using ElvoRo.Models.SubModels;
using System.Linq.Expressions;
using EntitySubModels = ElvoRo.Entities.SubEntities;
using Mapster;
using System.ComponentModel.DataAnnotations;
using MapsterMapper;
using Common;
using System.Linq;
using System;
using System;
using System.Net.Sockets;
using System.ComponentModel.DataAnnotations.Schema;
using System;
using System.Linq;
using System.Threading.Tasks;
using Plugin.Firebase.CloudMessaging;
using System.Diagnostics.CodeAnalysis;

namespace ElvoRo.Services
{
    //Db V1
    public class DoctorServiceV1 : IDoctorService
    {
        private readonly Func<IUnitOfWork> _unitOfWorkFactory;
        private readonly IMapperService _mapperService;

        /// <summary>
        /// Serves reads against the V1 database schema; a fresh unit of work is taken from the
        /// factory only when the caller does not pass one in.
        /// </summary>
        public DoctorServiceV1(Func<IUnitOfWork> unitOfWorkFactory, IMapperService mapperService)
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
            // The unit of work is disposed when this method returns, so the mapped Doctor must not
            // depend on it afterwards.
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
            var customer = await unitOfWork.Repository<CustomerEntity>().GetSingleOrDefaultAsync();
            // The model enum is converted to the entity enum by its numeric value, so both enums
            // must keep the same numbers for each doctor type.
            var doctorTypeEntity = (EntitySubModels.DoctorType)(int)doctorType;
            // Only the first doctor link of the requested type is used. A missing customer or a
            // missing link both give a null id.
            var doctorId = customer?.Doctors.FirstOrDefault(x => x.DoctorType == doctorTypeEntity)?.DoctorId;

            if (doctorId == null)
            {
                return null;
            }

            // A doctor marked as deleted is treated the same as a missing one.
            var doctor = await unitOfWork.Repository<DoctorEntity>().GetSingleOrDefaultAsync(x => x.Id == doctorId.Value && !x.IsDeleted);
            return _mapperService.Map<Doctor>(doctor);
        }
    }
}
