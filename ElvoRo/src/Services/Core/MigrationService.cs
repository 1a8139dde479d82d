/*
 * Moves an installation from the V1 to the V2 data set. It reads the registration token and PIN
 * from the V1 database and switches the app's lazy singleton services to V2. It then deletes the
 * database and logs in again with the PIN, registers the device on the server and synchronizes.
 * Any exception, or a synchronization that reports false, ends in ResetToV1. That method deletes
 * the database, switches the services back to V1 and initializes a database with the saved PIN.
 * GetMigrationState separately asks the server for the migration state of the stored customer's
 * branch.
 */
using Common.Interfaces;
using ElvoRo.AppVersionManagement;
using ElvoRo.Database.V1;
using ElvoRo.Entities;
using ElvoRo.Interfaces;
using TalviRex.Contracts.Next.Dtos.SubDtos;
using TalviRex.Contracts.Next.Interfaces;
using ElvoRo.Models;
using ElvoRo.Resources;
using Microsoft.Extensions.Logging;
using SyncServer.Contracts.Entities;

namespace ElvoRo.Services.Core;

public class MigrationService : IMigrationService
{
    private readonly Func<IUnitOfWork> _unitOfWorkFactory;
    private readonly ILogger _logger;
    private readonly IAlertService _alertService;
    private readonly ILoginService _loginService;
    private readonly ICustomerRestClientV2 _customerRestClientV2;
    private readonly IDeviceService _deviceService;
    private readonly Func<IDatabaseService> _databaseServiceFactory;
    private readonly Func<IRegistrationService> _registrationServiceFactory;

    public MigrationService(
        Func<IUnitOfWork> unitOfWorkFactory,
        ILogger logger,
        IAlertService alertService,
        ILoginService loginService,
        ICustomerRestClientV2 customerRestClientV2,
        IDeviceService deviceService,
        Func<IDatabaseService> databaseServiceFactory,
        Func<IRegistrationService> registrationServiceFactory)
    {
        _unitOfWorkFactory = unitOfWorkFactory;
        _logger = logger;
        _alertService = alertService;
        _customerRestClientV2 = customerRestClientV2;
        _deviceService = deviceService;
        _databaseServiceFactory = databaseServiceFactory;
        _loginService = loginService;
        _registrationServiceFactory = registrationServiceFactory;
    }
    /// <summary>
    /// Returns null without any server call when no CustomerEntity is stored; otherwise the server
    /// answer for that entity's BranchId is passed through.
    /// </summary>
    public async Task<MigrationStateV1ApiDTO?> GetMigrationState()
    {
        using var unitOfWork = _unitOfWorkFactory();
        var customerConfigurationEntity = await unitOfWork.Repository<CustomerEntity>().GetSingleOrDefaultAsync();

        if (customerConfigurationEntity is null)
        {
            return null;
        }
        return await _customerRestClientV2.GetMigrationStateAsync(customerConfigurationEntity.BranchId);

    }

    /// <summary>
    /// Returns true only when synchronization succeeds. Every other outcome, thrown or not, falls
    /// through to ResetToV1 and returns false.
    /// </summary>
    public async Task<bool> Migrate()
    {
        // Starts as null so that a failure before the PIN is read makes ResetToV1 return without
        // touching the database.
        string pin = null;
        try
        {
            _logger?.LogDebug("APP-MIGRATION V1 to V2");

            _logger?.LogDebug("APP-MIGRATION: read data from DB V1");
            string registrationToken;
            using (var unitOfWorkV1 = _unitOfWorkFactory())
            {
                // Single on each selected column throws unless the table holds exactly one row,
                // which sends the migration straight into the catch block.
                var customerConfigId = (await unitOfWorkV1.Repository<CustomerConfigurationEntity>().SelectAsync(x => x.CustomerId)).Single();
                registrationToken = (await unitOfWorkV1.Repository<SyncCredentialsEntity>().SelectAsync(x => x.RegistrationToken)).Single();
                pin = (await unitOfWorkV1.Repository<LoginEntity>().SelectAsync(x => x.Pin)).Single();
            }
            // The token and PIN must be read before this point, because RecreateDatabase deletes
            // the database right after the switch.
            App.InitializeLazySingletonServicesByVersion(AppVersion.V2);

            var registrationService = _registrationServiceFactory();

            await RecreateDatabase(pin);

            _logger?.LogDebug("APP-MIGRATION: DB V2 created");
            var deviceId = await _deviceService.GetDeviceId();

            // The registration combines the device id with the PIN and token taken from V1.
            // Changes are saved only after RegisterDeviceByServerAsync has completed without
            // throwing.
            using (var unitOfWorkV1 = _unitOfWorkFactory())
            {
                var registration = new Registration { DeviceId = deviceId, Pin = pin, RegistrationToken = registrationToken };
                await registrationService.RegisterDeviceByServerAsync(unitOfWorkV1, registration);

                _logger?.LogDebug("APP-MIGRATION: DeviceEntity & CustomerConfigurationEntity saved.");

                await unitOfWorkV1.SaveChangesAsync();
            }

            var isSyncOk = await registrationService.SynchronizeDataAsync();
            // This message is logged even when SynchronizeDataAsync returns false.
            _logger?.LogDebug("APP-MIGRATION: Synchronize OK.");

            if (isSyncOk)
            {
                return true;
            }
        }
        catch (Exception exception)
        {
            _logger?.LogError(exception, $"APP-MIGRATION: Error");
        }

        await ResetToV1(pin);
        return false;
    }

    /// <summary>
    /// Runs after a failed migration. Deletes the current database, switches the services to V1 and
    /// then initializes a new database with the PIN, passing null as the second argument.
    /// </summary>
    private async Task ResetToV1(string pin)
    {
        if (pin is null)
        {
            return;
        }
        // reset db to v1
        _logger?.LogDebug("APP-MIGRATION: Error => RESET to V1");
        // delete V2 database
        var databaseService = _databaseServiceFactory();
        await databaseService.DeleteDatabaseAsync();

        App.InitializeLazySingletonServicesByVersion(AppVersion.V1);

        // create V1 Database
        await _databaseServiceFactory().InitializeDatabaseAsync(pin, null);
    }

    /// <summary>
    /// Deletes the database and logs in with the PIN, using the stored save-PIN choice. On any
    /// error it logs, alerts the user and rethrows, so Migrate's catch block and ResetToV1 still
    /// run.
    /// </summary>
    private async Task RecreateDatabase(string pin)
    {
        try
        {
            var databaseService = _databaseServiceFactory();
            await databaseService.DeleteDatabaseAsync();
            var savePinChecked = await _loginService.GetSavePinCheckedAsync();
            await _loginService.TryLoginAsync(pin, savePinChecked);
        }
        catch (Exception e)
        {
            _logger?.LogError(e, "Fehler bei der Datenbank-Initialisierung.");
            _alertService.DisplayAlert(Labels.UserRegistration, Labels.ErrorDatabaseInitialization, "OK");
            throw;
        }
    }
}
