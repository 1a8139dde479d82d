/*
 * Finds a doctor by type, either without or within a caller-supplied unit of work; may be null.
 */
using Common.Interfaces;
using ElvoRo.Models;
using ElvoRo.Models.SubModels;

namespace ElvoRo.Interfaces;

public interface IDoctorService
{
    Task<Doctor?> GetDoctorAsync(DoctorType doctorType);

    Task<Doctor?> GetDoctorAsync(IUnitOfWork unitOfWork, DoctorType doctorType);
}
