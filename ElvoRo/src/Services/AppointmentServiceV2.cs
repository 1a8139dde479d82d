/*
 * Turns stored appointments into appointment models for a given unit of work. It reads the
 * entities from that unit's repositories, maps them with the mapper service, and fills in each
 * address through a branch service obtained from the factory on each use. Upcoming and historic
 * lists divide at the passed UTC time. They reuse one address lookup per call, so repeated
 * branches are fetched once. A single appointment receives the long address. Booking visibility
 * depends on the appointment type of the customer's branch.
 */
using ElvoRo.Interfaces;
using ElvoRo.Models;
using ElvoRo.Database.V2.Entities;
using Common.Interfaces;
using ElvoRo.Database.V2.Entities.SubEntities;

namespace ElvoRo.Services;

public class AppointmentServiceV2 : IAppointmentService
{
    private readonly IMapperService _mapperService;
    private readonly Func<IBranchService> _branchServiceFactory; // IBranchService and IAppointmentService have a circular dependency. Therefore, a Func is used to break the circular dependency.

    public AppointmentServiceV2(IMapperService mapperService, Func<IBranchService> branchServiceFactory)
    {
        _mapperService = mapperService;
        _branchServiceFactory = branchServiceFactory;
    }

    /// <summary>
    /// Fetches the appointment by id, maps it, then uses the mapped BranchId to add the long
    /// address.
    /// </summary>
    public async Task<Appointment> GetAppointmentAsync(IUnitOfWork unitOfWork, Guid appointmentId)
    {
        AppointmentEntityV2 appointmentEntity = await unitOfWork.Repository<AppointmentEntityV2>().GetAsync(appointmentId);
        Appointment mappedAppointment = _mapperService.Map<Appointment>(appointmentEntity);
        mappedAppointment.Address = await _branchServiceFactory().GetLongAddressAsync(unitOfWork, mappedAppointment.BranchId);

        return mappedAppointment;
    }

    /// <summary>
    /// Upcoming list: Start equal to or later than utcNow, in ascending start order; an appointment
    /// at exactly utcNow counts as upcoming.
    /// </summary>
    public async Task<IList<Appointment>> GetNextAppointmentsAsync(IUnitOfWork unitOfWork, DateTime utcNow)
    {
        List<Appointment> appointments = [];
        // Per-call lookup from branch id to short address; five appointments at one branch need a
        // single address fetch.
        Dictionary<Guid, string> branchAddresses = [];

        IEnumerable<AppointmentEntityV2> appointmentEntities = (await unitOfWork.Repository<AppointmentEntityV2>().GetAllAsync(x => x.Start >= utcNow)).OrderBy(x => x.Start);
        foreach (AppointmentEntityV2 entity in appointmentEntities)
        {
            Appointment appointment = _mapperService.Map<Appointment>(entity);
            appointment.Address = await GetBranchAddress(unitOfWork, entity.BranchId, branchAddresses);
            appointments.Add(appointment);
        }

        return appointments;
    }

    public async Task<IList<Appointment>> GetAppointmentsHistoryAsync(IUnitOfWork unitOfWork, DateTime utcNow)
    {
        List<Appointment> appointments = [];
        Dictionary<Guid, string> branchAddresses = [];

        // Past list: Start earlier than utcNow, latest first; with the same utcNow it never
        // overlaps the upcoming list.
        IOrderedEnumerable<AppointmentEntityV2> appointmentEntities = (await unitOfWork.Repository<AppointmentEntityV2>().GetAllAsync(x => x.Start < utcNow)).OrderByDescending(x => x.Start);
        foreach (AppointmentEntityV2 entity in appointmentEntities)
        {
            Appointment appointment = _mapperService.Map<Appointment>(entity);
            appointment.Address = await GetBranchAddress(unitOfWork, entity.BranchId, branchAddresses);
            appointments.Add(appointment);
        }

        return appointments;
    }

    /// <summary>
    /// Finds the customer via a predicate that accepts any record, then that customer's branch; if
    /// either is missing the answer is false.
    /// </summary>
    public async Task<bool> GetBookAppointmentVisibilityAsync(IUnitOfWork unitOfWork)
    {
        CustomerEntityV2? customer = await unitOfWork.Repository<CustomerEntityV2>().GetSingleOrDefaultAsync(x => true);
        if (customer == null)
        {
            return false;
        }

        BranchEntityV2? branch = await unitOfWork.Repository<BranchEntityV2>().GetAsync(customer.BranchId);
        if (branch == null)
        {
            return false;
        }

        // Appointment booking is only available if the branch books through 'MeinTerminOnline' or 'Termin24Asego'
        return branch.AppointmentType.Equals(AppointmentType.MeinTerminOnline) ||
               branch.AppointmentType.Equals(AppointmentType.Termin24Asego);
    }

    /// <summary>
    /// Gives back the short address already held for branchId or loads it and records it; Add
    /// cannot clash because the key was just found absent.
    /// </summary>
    private async Task<string> GetBranchAddress(IUnitOfWork unitOfWork, Guid branchId, Dictionary<Guid, string> branchAddresses)
    {
        if (branchAddresses.TryGetValue(branchId, out string scheduledBranchAddress))
        {
            return scheduledBranchAddress;
        }
        else
        {
            string branchAddress = await _branchServiceFactory().GetShortAddressAsync(unitOfWork, branchId);
            branchAddresses.Add(branchId, branchAddress);
            return branchAddress;
        }
    }
}
