/*
 * Runs one two-way synchronisation between the local database and the customer REST service, then
 * applies the server's answer locally. SynchronizeAsync guards the run with a process-wide lock, a
 * busy indicator and the CanAppSynchronize check. DoSynchronizeAsync pings the server first and
 * stops if that fails. SynchronizeWithAppServiceAsync then builds a request from entities flagged
 * ShouldSync, sends it inside one unit of work, clears those flags and stores the returned
 * changes. After that the branch cache is reset when branches changed, received messages are
 * confirmed to the server, and message, branding and unread-count state is refreshed.
 */
using Common.Interfaces;
using ElvoRo.Database.V2.Entities;
using ElvoRo.Database.V2.Entities.SubEntities;
using ElvoRo.Interfaces;
using ElvoRo.Resources;
using ElvoRo.Services.Core;
using ElvoRo.Utils;
using TalviRex.Contracts.Next;
using TalviRex.Contracts.Next.Dtos;
using TalviRex.Contracts.Next.Dtos.SubDtos;
using TalviRex.Contracts.Next.Interfaces;
using TalviRex.Contracts.Next.REST;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace ElvoRo.Services;

public class SynchronisationServiceV2 : ISynchronisationService
{
    /// <summary>
    /// Static, so only one synchronisation runs at a time across every instance of this class in
    /// the process.
    /// </summary>
    private static readonly SemaphoreSlim _lockSync = new(1);

    private readonly ILogger<SynchronisationServiceV2> _logger;
    private readonly IDeviceService _deviceService;
    private readonly ITransactionService _transactionService;
    private readonly ICustomizationService _customizationService;
    private readonly IAlertService _alertService;
    private readonly ICustomerRestClientV2 _restClient;
    private readonly IMapperService _mapperService;
    /// <summary>
    /// Factories are invoked at each use, so each call works with whatever instance the factory
    /// returns at that moment.
    /// </summary>
    private readonly Func<IMessageService> _messageServiceFactory;
    private readonly Func<IBranchService> _branchServiceFactory;

    public SynchronisationServiceV2(
        ILogger<SynchronisationServiceV2> logger,
        Func<IMessageService> messageServiceFactory,
        IDeviceService deviceService,
        ITransactionService transactionService,
        ICustomizationService customizationService,
        IAlertService alertService,
        Func<IBranchService> branchServiceFactory,
        ICustomerRestClientV2 restClient,
        IMapperService mapperService)
    {
        _logger = logger;
        _messageServiceFactory = messageServiceFactory;
        _deviceService = deviceService;
        _transactionService = transactionService;
        _customizationService = customizationService;
        _alertService = alertService;
        _branchServiceFactory = branchServiceFactory;
        _restClient = restClient;
        _mapperService = mapperService;
    }

    /// <summary>
    /// All three must hold: device registered, user logged in and app not read-only;
    /// CheckUserAccountDeactivation sets read-only, which blocks every later run.
    /// </summary>
    public bool CanAppSynchronize => RegistrationHelper.IsDeviceRegistrated()
                                     && LoginService.IsLogged
                                     && !_customizationService.GetIsAppReadonly();

    /// <summary>
    /// Returns true only when a full run completes; a failed check, lock timeout, failed ping or
    /// any exception all end in false.
    /// </summary>
    public async Task<bool> SynchronizeAsync()
    {
        var lockTaken = false;
        try
        {
            // The busy indicator is shown before any check, and the finally block always hides it,
            // including when nothing is synchronised.
            await AwaiterHelper.DisplayAwaiterAsync();
            // Short-circuit keeps the lock untouched when synchronising is not allowed; a caller
            // waits at most 60 seconds for a running sync, then gets false without running.
            if (CanAppSynchronize && (lockTaken = await _lockSync.WaitAsync(TimeSpan.FromSeconds(60))))
            {
                return await DoSynchronizeAsync();
            }
        }
        catch (Exception ex)
        {
            // Inspects the exception before logging so a deactivated account switches the app to
            // read-only and alerts the user.
            await CheckUserAccountDeactivation(ex);
            _logger?.LogError(ex, "Synchronisation-SynchronizeAsync: Exception");
        }
        finally
        {
            // Releases only a lock this call actually acquired, keeping the semaphore count at
            // one.
            if (lockTaken)
            {
                _lockSync.Release();
            }

            AwaiterHelper.HideAwaiter();
        }

        return false;
    }

    private async Task<bool> DoSynchronizeAsync()
    {
        try
        {
            // An unreachable server ends the run early with false, before any database work.
            if (!await TryPingServer())
            {
                return false;
            }

            // The server round trip and all local writes happen here; the steps after it depend on
            // its response.
            var response = await SynchronizeWithAppServiceAsync();
            // Only the ChangedData of branches triggers a cache reset; deletions alone do not.
            TryUpdateBranch(response);
            await PutMessagesAsReceivedToServer(response);
            await _messageServiceFactory().SetMessageReceivedAtAsync();
            await _customizationService.SetBrandingAsync();

            return true;
        }
        finally
        {
            // Runs on success, early return and exception alike, so the unread count reflects
            // whatever was stored.
            await _messageServiceFactory().UpdateUnreadMessagesCount();
        }
    }

    private void TryUpdateBranch(SynchronizeCustomerDeviceResponseV2ApiDTO response)
    {
        // Example: two changed branches give Count 2, so the cache is cleared and later reads
        // reload branch data.
        if (response.BranchChanges.ChangedData.Count > 0)
        {
            _branchServiceFactory().ResetBranchCache();
        }
    }

    private async Task PutMessagesAsReceivedToServer(SynchronizeCustomerDeviceResponseV2ApiDTO response)
    {
        // Every message the server sent as changed, whatever its recipient type, is confirmed back
        // as received.
        var customerMessageChangesIds = response.MessageChanges.ChangedData.Select(x => x.Id).ToList();
        await PutMessagesAsReceivedToServer(customerMessageChangesIds);
    }

    private async Task<bool> TryPingServer()
    {
        try
        {
            // Any exception counts as unreachable and is logged with the configured request
            // timeout rather than the actual error.
            await _restClient.PingAsync();
            return true;
        }
        catch
        {
            _logger?.LogError("Ping Server Timeout after {timeout} s", RestClientBase.RequestTimeoutInSeconds);
        }

        return false;
    }

    private async Task<SynchronizeCustomerDeviceResponseV2ApiDTO> SynchronizeWithAppServiceAsync()
    {
        // Every read, entity update and insert below shares one unit of work handed in by the
        // transaction service.
        return await _transactionService.ExecuteTaskInTransactionAsync(async unitOfWork =>
        {
            try
            {
                // The entities loaded here are the same objects the Get*Update methods and
                // SetShouldSyncFlagToFalse change.
                var device = await GetDeviceAsync(unitOfWork);
                var customerConfiguration = await GetCustomerConfigurationAsync(unitOfWork);
                var login = await GetLoginAsync(unitOfWork);
                var messagesToBranch = await GetNewMessagesToBranchAsync(unitOfWork);
                var customerMetadataChanges = await GetMetadataOfMessagesToCustomerAsync(unitOfWork);

                // Stores the identifiers for logging before any server call, so failures below can
                // be tied to this device and customer.
                LoggingCacheService.SetDeviceId(device.Id);
                LoggingCacheService.SetCustomerId(customerConfiguration.CustomerId);

                // Each device field is null when unchanged and the new value when it differs;
                // DeviceLastSyncFromServer lets the server send only newer data.
                var request = new SynchronizeCustomerDeviceRequestV3ApiDTO
                {
                    DeviceId = device.Id,
                    DeviceLastSyncFromServer = device.UpdatedFromServerAt,
                    DeviceChanges = new DeviceUpdateV2ApiDTO
                    {
                        Pin = GetPinUpdate(customerConfiguration, login),
                        NotificationToken = GetNotificationTokenUpdate(device),
                        Name = GetDeviceNameUpdate(device),
                        OSVersion = GetOsVersionUpdate(device),
                        AppEditionName = ConfigurationService.AppKind.ToString(),
                        AppVersion = _deviceService.GetAppInfo(),
                    },
                    CustomerMessageChanges = MapNewMessagesToCreateDto(messagesToBranch, customerConfiguration.CustomerId),
                    CustomerMetadataChanges = _mapperService.Map<List<MessageUpdateCustomerMetadataV2ApiDTO>>(customerMetadataChanges)
                };

                // Logs in with the stored customer id, device id and registration token before the
                // synchronize request is sent.
                await _restClient.LoginCustomerAsync(customerConfiguration.CustomerId, device.Id, customerConfiguration.RegistrationToken);

                var response = await _restClient.SynchronizeCustomerDeviceV2Async(request);

                // Reached only after both server calls succeed; if either throws, the ShouldSync
                // flags stay set on the loaded entities.
                SetShouldSyncFlagToFalse(device, customerConfiguration, messagesToBranch, customerMetadataChanges);

                // Applies the response through the same unit of work after the flags are cleared.
                await SaveNewDataAsync(unitOfWork, device, response);

                return response;
            }
            catch
            {
                throw;
            }
        });
    }

    private async Task PutMessagesAsReceivedToServer(IEnumerable<Guid> changedMessagesIds)
    {
        // No server call when nothing changed.
        if (!changedMessagesIds.Any())
        {
            return;
        }

        // Read once, so every confirmation in this batch carries the same timestamp.
        var now = DateTime.UtcNow;
        var putMessageMetadata = changedMessagesIds.Select(x => new MessageUpdateCustomerMetadataV2ApiDTO
        {
            MessageId = x,
            ReceivedFromCustomerAt = now
        });

        await _restClient.PutMessageMetadataAsync(putMessageMetadata.ToList());
    }

    /// <summary>
    /// Clears the flags on exactly the entities sent in this request; entities flagged by later
    /// edits stay pending for the next run.
    /// </summary>
    private static void SetShouldSyncFlagToFalse(
        DeviceEntityV2 device,
        CustomerConfigurationEntityV2 customerConfiguration,
        List<MessageEntityV2> messagesToBranch,
        List<MessageEntityV2> messageToCustomer)
    {
        // The guard means an unset flag is left untouched.
        if (device.ShouldSync)
        {
            device.ShouldSync = false;
        }

        if (customerConfiguration.ShouldSync)
        {
            customerConfiguration.ShouldSync = false;
        }

        ////Reset Unsend Message State
        messagesToBranch.ForEach(x => x.ShouldSync = false);
        messageToCustomer.ForEach(x => x.ShouldSync = false);
    }

    private string GetOsVersionUpdate(DeviceEntityV2 device)
    {
        // Example: stored "13", current "14": the entity is updated to "14", flagged, and "14" is
        // sent; equal values send null.
        if (device.OSVersion != _deviceService.GetOSVersion())
        {
            device.OSVersion = _deviceService.GetOSVersion();
            device.ShouldSync = true;
            return device.OSVersion;
        }

        return null;
    }

    private string GetDeviceNameUpdate(DeviceEntityV2 device)
    {
        // Same pattern as the OS version: the entity is updated and flagged only when the current
        // name differs.
        if (device.Name != _deviceService.GetDeviceName())
        {
            device.Name = _deviceService.GetDeviceName();
            device.ShouldSync = true;
            return device.Name;
        }

        return null;
    }

    private string GetNotificationTokenUpdate(DeviceEntityV2 device)
    {
        // Compared against the current push notification token; a changed token is stored, flagged
        // and sent.
        if (device.NotificationToken != _deviceService.CrossFirebasePushNotificationToken)
        {
            device.NotificationToken = _deviceService.CrossFirebasePushNotificationToken;
            device.ShouldSync = true;
            return device.NotificationToken;
        }

        return null;
    }

    /// <summary>
    /// The login's PIN is the source: a differing value is copied into the configuration and sent;
    /// matching values send null.
    /// </summary>
    private static string GetPinUpdate(CustomerConfigurationEntityV2 customerConfiguration, LoginEntityV2 login)
    {
        if (login.Pin != customerConfiguration.Pin)
        {
            customerConfiguration.Pin = login.Pin;
            customerConfiguration.ShouldSync = true;
            return customerConfiguration.Pin;
        }

        return null;
    }

    /// <summary>
    /// Maps the outgoing branch messages and stamps each with the customer id passed in.
    /// </summary>
    private List<MessageCreateV1ApiDTO> MapNewMessagesToCreateDto(List<MessageEntityV2> messages, Guid customerId)
    {
        var response = _mapperService.Map<List<MessageCreateV1ApiDTO>>(messages);
        response.ForEach(x =>
            {
                x.CustomerId = customerId;

                // Example: Content null or "" is sent as " ", so no created message goes out with
                // empty content.
                if (string.IsNullOrEmpty(x.Content))
                {
                    x.Content = " ";
                }
            });

        return response;
    }

    private static async Task<CustomerConfigurationEntityV2> GetCustomerConfigurationAsync(IUnitOfWork unitOfWork)
    {
        return await unitOfWork.Repository<CustomerConfigurationEntityV2>().GetFirstOrDefaultAsync();
    }

    private static async Task<LoginEntityV2> GetLoginAsync(IUnitOfWork unitOfWork)
    {
        return await unitOfWork.Repository<LoginEntityV2>().GetSingleOrDefaultAsync();
    }

    private static async Task<DeviceEntityV2> GetDeviceAsync(IUnitOfWork unitOfWork)
    {
        return await unitOfWork.Repository<DeviceEntityV2>().GetSingleOrDefaultAsync();
    }

    /// <summary>
    /// Messages addressed to the customer whose local metadata changed are sent back as metadata
    /// updates.
    /// </summary>
    private static async Task<List<MessageEntityV2>> GetMetadataOfMessagesToCustomerAsync(IUnitOfWork unitOfWork)
    {
        return await unitOfWork.Repository<MessageEntityV2>().GetAllAsync(x => x.ShouldSync && x.RecipientType == RecipientType.Customer);
    }

    /// <summary>
    /// Messages written on the device for the branch and not yet sent.
    /// </summary>
    private static async Task<List<MessageEntityV2>> GetNewMessagesToBranchAsync(IUnitOfWork unitOfWork)
    {
        return await unitOfWork.Repository<MessageEntityV2>().GetAllAsync(x => x.ShouldSync && x.RecipientType == RecipientType.Branch);
    }

    /// <summary>
    /// Each gated type is handled by exactly one of the two blocks below: saved when its feature is
    /// listed, emptied otherwise.
    /// </summary>
    private async Task SaveNewDataAsync(
        IUnitOfWork unitOfWork,
        DeviceEntityV2 device,
        SynchronizeCustomerDeviceResponseV2ApiDTO response)
    {
        var lastSyncFromServer = response.LastSyncFromServer;
        // Stored in memory here and sent as DeviceLastSyncFromServer on the next run.
        device.UpdatedFromServerAt = lastSyncFromServer;

        await UpsertSingleEntityFromDtoAsync<CustomerV1ApiDTO, CustomerEntityV2>(unitOfWork, response.Customer, lastSyncFromServer);
        // The returned entity is kept so the feature list can be stored on it even when no
        // enterprise row existed before.
        var enterpriseEntity = await UpsertSingleEntityFromDtoAsync<EnterpriseCustomizingV1ApiDTO, EnterpriseEntityV2>(unitOfWork, response.EnterpriseCustomizing, lastSyncFromServer);
        SaveAvailableFeatures(enterpriseEntity, response.AvailableFeatures);

        // Calls without a feature argument always apply; gated calls are skipped when their
        // feature is absent.
        await SaveChangesFromServer<MessageOnlyForAppV1ApiDTO, MessageEntityV2>(unitOfWork, response.MessageChanges, lastSyncFromServer);
        await SaveChangesFromServer<AppointmentV1ApiDTO, AppointmentEntityV2>(unitOfWork, response.AppointmentChanges, lastSyncFromServer);
        await SaveChangesFromServer<AudiogramV1ApiDTO, AudiogramEntityV2>(unitOfWork, response.AudiogramChanges, lastSyncFromServer, response.AvailableFeatures, AvailableFeatureV2ApiDTO.Hoervermoegen);
        await SaveChangesFromServer<HearingSystemV1ApiDTO, HearingSystemEntityV2>(unitOfWork, response.HearingSystemChanges, lastSyncFromServer, response.AvailableFeatures, AvailableFeatureV2ApiDTO.Hoersysteme);
        await SaveChangesFromServer<GlassesV1ApiDTO, GlassesEntityV2>(unitOfWork, response.GlassesChanges, lastSyncFromServer, response.AvailableFeatures, AvailableFeatureV2ApiDTO.Brillen);
        await SaveChangesFromServer<ContactLensV1ApiDTO, ContactLensEntityV2>(unitOfWork, response.ContactLensChanges, lastSyncFromServer, response.AvailableFeatures, AvailableFeatureV2ApiDTO.Kontaktlinsen);
        await SaveChangesFromServer<OrderV1ApiDTO, OrderEntityV2>(unitOfWork, response.OrderChanges, lastSyncFromServer, response.AvailableFeatures, AvailableFeatureV2ApiDTO.Auftraege);
        await SaveChangesFromServer<BranchV1ApiDTO, BranchEntityV2>(unitOfWork, response.BranchChanges, lastSyncFromServer);
        await SaveChangesFromServer<DoctorV1ApiDTO, DoctorEntityV2>(unitOfWork, response.DoctorChanges, lastSyncFromServer);
        await SaveChangesFromServer<ServiceV1ApiDTO, ServiceplanEntityV2>(unitOfWork, response.ServiceplanChanges, lastSyncFromServer, response.AvailableFeatures, AvailableFeatureV2ApiDTO.Serviceheft);
        await SaveChangesFromServer<DocumentMetadataV1ApiDTO, DocumentMetadataEntityV2>(unitOfWork, response.DocumentMetadataChanges, lastSyncFromServer, response.AvailableFeatures, AvailableFeatureV2ApiDTO.Dokumente);

        //Setup clean data whenn changing from Plus to Basic Version (Instead of individual Data deletion within different code)
        await DeleteAllData<AudiogramEntityV2>(unitOfWork, response.AvailableFeatures, AvailableFeatureV2ApiDTO.Hoervermoegen);
        // Example: AvailableFeatures contains only Brillen: glasses are saved above and left alone
        // here, while audiograms, hearing systems, contact lenses, orders, service plans and
        // document metadata are all deleted; a null list deletes all seven.
        await DeleteAllData<HearingSystemEntityV2>(unitOfWork, response.AvailableFeatures, AvailableFeatureV2ApiDTO.Hoersysteme);
        await DeleteAllData<GlassesEntityV2>(unitOfWork, response.AvailableFeatures, AvailableFeatureV2ApiDTO.Brillen);
        await DeleteAllData<ContactLensEntityV2>(unitOfWork, response.AvailableFeatures, AvailableFeatureV2ApiDTO.Kontaktlinsen);
        await DeleteAllData<OrderEntityV2>(unitOfWork, response.AvailableFeatures, AvailableFeatureV2ApiDTO.Auftraege);
        await DeleteAllData<ServiceplanEntityV2>(unitOfWork, response.AvailableFeatures, AvailableFeatureV2ApiDTO.Serviceheft);
        await DeleteAllData<DocumentMetadataEntityV2>(unitOfWork, response.AvailableFeatures, AvailableFeatureV2ApiDTO.Dokumente);
    }

    private void SaveAvailableFeatures(EnterpriseEntityV2 enterpriseEntity, List<AvailableFeatureV2ApiDTO> availableFeatures)
    {
        // A null feature list or a missing enterprise entity leaves the stored features unchanged.
        if (availableFeatures == null || enterpriseEntity == null)
        {
            return;
        }

        enterpriseEntity.AvailableFeatures = _mapperService.Map<List<AvailableFeature>>(availableFeatures);
    }

    /// <summary>
    /// Crates or Updates a Single Entity.
    /// </summary>
    private async Task<TEntity> UpsertSingleEntityFromDtoAsync<TDto, [DynamicallyAccessedMembers(DynamicallyAccessedMemberTypes.PublicConstructors)] TEntity>(IUnitOfWork unitOfWork, TDto dto, DateTime lastSyncFromServer)
        where TDto : class
        where TEntity : EntityBaseV2
    {
        // Treats the table as holding at most one row; a blank row is created and inserted when
        // none exists.
        IGenericRepository<TEntity> repository = unitOfWork.Repository<TEntity>();
        var entity = await repository.GetSingleOrDefaultAsync();
        if (entity == null)
        {
            // The DynamicallyAccessedMembers annotation keeps the public constructor available for
            // this reflective creation when code is trimmed.
            entity = Activator.CreateInstance<TEntity>();
            await repository.InsertAsync(entity);
        }

        // A null DTO still leaves the row present and timestamped, but its other fields stay as
        // they were.
        if (dto != null)
        {
            _mapperService.Map(dto, entity);
        }

        entity.UpdatedFromServerAt = lastSyncFromServer;

        return entity;
    }

    private static async Task DeleteAllData<TEntity>(IUnitOfWork unitOfWork, List<AvailableFeatureV2ApiDTO> availableFeatures = null, AvailableFeatureV2ApiDTO? availableFeature = null)
        where TEntity : EntityBaseV2
    {
        // Enabled features, and calls without a feature, keep their data.
        if (IsFeatureEnabled(availableFeatures, availableFeature))
        {
            return;
        }

        await DeleteAllEntities<TEntity>(unitOfWork);
    }

    public static bool IsFeatureEnabled(List<AvailableFeatureV2ApiDTO> availableFeatures, AvailableFeatureV2ApiDTO? availableFeature)
    {
        // No feature given means the data type is not gated, so it counts as enabled.
        if (!availableFeature.HasValue)
        {
            return true;
        }

        // A null list gives false, so every gated feature counts as disabled.
        return availableFeatures?.Contains(availableFeature.Value) == true;
    }

    private async Task SaveChangesFromServer<TDto, [DynamicallyAccessedMembers(DynamicallyAccessedMemberTypes.PublicConstructors)] TEntity>(
        IUnitOfWork unitOfWork,
        DataChangesV1ApiDTO<TDto> changes,
        DateTime lastSyncFromServer,
        List<AvailableFeatureV2ApiDTO> availableFeatures = null,
        AvailableFeatureV2ApiDTO? availableFeature = null)
        where TDto : IObjectWithId
        where TEntity : EntityBaseV2
    {
        if (!IsFeatureEnabled(availableFeatures, availableFeature))
        {
            return;
        }

        // An id present in both lists is only deleted: e.g. ChangedData {A, B} with DeletedIds {B}
        // upserts A and deletes B.
        var changedData = changes.ChangedData.Where(x => !changes.DeletedIds.Contains(x.Id));
        foreach (var item in changedData)
        {
            await UpsertEntityFromDtoAsync<TDto, TEntity>(unitOfWork, item, lastSyncFromServer);
        }

        foreach (var deletedId in changes.DeletedIds)
        {
            // Ids with no local row are skipped silently.
            await DeleteEntityAsync<TEntity>(unitOfWork, deletedId);

            // Special Case DocumentMetadata
            if (typeof(TEntity) == typeof(DocumentMetadataEntityV2))
            {
                AttachmentHelper.DeleteFileDirectory(deletedId);
            }
        }
    }

    private static async Task DeleteEntityAsync<TEntity>(IUnitOfWork unitOfWork, Guid id)
        where TEntity : EntityBaseV2
    {
        var repository = unitOfWork.Repository<TEntity>();
        // Looks up by primary key; deleting an unknown id is a no-op.
        var entity = await repository.GetAsync(id);

        if (entity != null)
        {
            repository.Delete(entity);
        }
    }

    private async Task UpsertEntityFromDtoAsync<TDto, [DynamicallyAccessedMembers(DynamicallyAccessedMemberTypes.PublicConstructors)] TEntity>(IUnitOfWork unitOfWork, TDto dto, DateTime lastSyncFromServer)
        where TDto : IObjectWithId
        where TEntity : EntityBaseV2
    {
        var repository = unitOfWork.Repository<TEntity>();
        // Matches local rows to server data by the DTO's Id.
        var entity = await repository.GetAsync(dto.Id);
        if (entity == null)
        {
            // New rows are mapped before insertion, so they are inserted already filled from the
            // DTO.
            entity = Activator.CreateInstance<TEntity>();
            _mapperService.Map(dto, entity);
            await repository.InsertAsync(entity);
        }
        else
        {
            _mapperService.Map(dto, entity);
        }

        // Stamps new and updated rows alike with the server time of this response.
        entity.UpdatedFromServerAt = lastSyncFromServer;
    }

    private static async Task DeleteAllEntities<TEntity>(IUnitOfWork unitOfWork)
        where TEntity : EntityBaseV2
    {
        var repository = unitOfWork.Repository<TEntity>();
        // Loads every row of the type and deletes them all; an empty table deletes nothing.
        var entities = await repository.GetAllAsync();

        repository.DeleteRange(entities);
    }

    private async Task CheckUserAccountDeactivation(Exception ex)
    {
        try
        {
            // Recognises the deactivation error only by the prefix and suffix of the exception
            // message; any other text leaves the app unchanged.
            if (ex.Message.StartsWith("Gone: Benutzer") && ex.Message.EndsWith("ist deaktiviert!"))
            {
                // Set before the alert, so a failure fetching the branch name below still leaves
                // the app read-only.
                _customizationService.IsAppReadonly = true;

                var branchName = await _branchServiceFactory().GetBranchNameAsync();
                _alertService.DisplayAlert(Labels.DeletedAccountTitle, string.Format(Labels.DeletedAccountMessage, branchName), "OK");
            }
        }
        catch
        {
            // Logs the synchronisation exception passed in, not the error raised inside this
            // check, and never rethrows.
            _logger?.LogError(ex, "Synchronisation-CheckUserAccountDeactivation: Exception");
        }
    }
}
