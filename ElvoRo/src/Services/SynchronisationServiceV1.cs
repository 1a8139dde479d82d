/*
 * Runs one synchronisation pass of the app against the server, guarded by a static semaphore so
 * that only one pass runs at a time. SynchronizeAsync checks that the app may sync and takes the
 * lock. It then either completes a V1-to-V2 migration, which ends the pass with false, or calls
 * DoSynchronizeAsync. That method updates the stored device record in a transaction, pings the
 * server with a shortened timeout, synchronises models, and pulls branch, doctor and enterprise
 * items before refreshing message state. An exception that reaches SynchronizeAsync yields false,
 * after its message is checked for a deactivated account, which makes the app read-only and shows
 * an alert.
 */
using System.Linq.Expressions;

using Common.Interfaces;

using ElvoRo.Entities;
using ElvoRo.Entities.Entities;
using ElvoRo.Interfaces;
using ElvoRo.Resources;
using ElvoRo.Services.Core;
using ElvoRo.Utils;

using TalviRex.Contracts.Next.Dtos.SubDtos;

using Microsoft.Extensions.Logging;

using SyncServer.Contracts.Interfaces;
using SyncServer.Contracts.Rest;

namespace ElvoRo.Services;

public class SynchronisationServiceV1 : ISynchronisationService
{
	/// <summary>
	/// Static, so every instance of this service shares the lock; an initial count of 1 allows a
	/// single holder.
	/// </summary>
	private static readonly SemaphoreSlim _lockSync = new(1);

	private readonly ILogger<SynchronisationServiceV1>? _logger;
	private readonly IModelSynchronisationService _modelSynchronisationService;
	private readonly IItemSynchronisationService _itemSynchronisationService;
	private readonly IDeviceService _deviceService;
	private readonly ITransactionService _transactionService;
	private readonly ICustomizationService _customizationService;
	private readonly IAlertService _alertService;
	private readonly IPingRestClient _pingRestClient;
	private readonly IMigrationService _migrationService;
	/// <summary>
	/// The factories are invoked at each use rather than once in the constructor; SynchronizeModels
	/// disposes the unit of work it creates.
	/// </summary>
	private readonly Func<IUnitOfWork> _unitOfWorkFactory;
	private readonly Func<IBranchService> _branchServiceFactory;
	private readonly Func<IMessageService> _messageServiceFactory;

	/// <summary>
	/// Synchronisierung
	/// </summary>
	public SynchronisationServiceV1(ILogger<SynchronisationServiceV1> logger,
		IModelSynchronisationService modelSynchronisationService,
		IItemSynchronisationService itemSynchronisationService,
		Func<IMessageService> messageServiceFactory,
		IDeviceService deviceService,
		ITransactionService transactionService,
		ICustomizationService customizationService,
		IAlertService alertService,
		Func<IBranchService> branchServiceFactory,
		IPingRestClient pingRestClient,
		IMigrationService migrationService,
		Func<IUnitOfWork> unitOfWorkFactory)
	{
		_logger = logger;
		_modelSynchronisationService = modelSynchronisationService;
		_itemSynchronisationService = itemSynchronisationService;
		_messageServiceFactory = messageServiceFactory;
		_deviceService = deviceService;
		_transactionService = transactionService;
		_customizationService = customizationService;
		_alertService = alertService;
		_branchServiceFactory = branchServiceFactory;
		_pingRestClient = pingRestClient;
		_migrationService = migrationService;
		_unitOfWorkFactory = unitOfWorkFactory;
	}

	/// <summary>
	/// sync dürfen
	/// </summary>
	public bool CanAppSynchronize => RegistrationHelper.IsDeviceRegistrated() && LoginService.IsLogged && !_customizationService.GetIsAppReadonly();

	/// <summary>
	/// Synchronisierung für V1 durchführen
	/// </summary>
	public async Task<bool> SynchronizeAsync()
	{
		// Tracks whether WaitAsync succeeded, so the finally block releases only a lock this call
		// acquired.
		var isLocked = false;

		try
		{
			await AwaiterHelper.DisplayAwaiterAsync();

			// CanAppSynchronize is evaluated first, so a device that may not sync never waits; if
			// the lock is not obtained within 60 seconds, control falls through to return false.
			if (CanAppSynchronize && await _lockSync.WaitAsync(TimeSpan.FromSeconds(60)))
			{
				isLocked = true;

				// A successful migration skips the V1 sync for this pass and reports false.
				if (await TryMigrationFromV1ToV2())
				{
					return false;
				}

				return await DoSynchronizeAsync();
			}
		}
		catch (Exception ex)
		{
			// Runs before logging and swallows its own errors, so the original exception is still
			// logged.
			await CheckUserAccountDeactivation(ex);
			_logger?.LogError(ex, "Synchronisation-SynchronizeAsync: Exception");
		}
		finally
		{
			if (isLocked)
			{
				_lockSync.Release();
			}

			// Runs on every path, including when the lock was not obtained or sync was not
			// allowed.
			AwaiterHelper.HideAwaiter();
		}

		return false;
	}

	private async Task<bool> TryMigrationFromV1ToV2()
	{
		// Migrates only when the state is Finished; if Migrate returns false, V1 sync continues.
		if (await _migrationService.GetMigrationState() == MigrationStateV1ApiDTO.Finished)
		{
			if (await _migrationService.Migrate())
			{
				return true;
			}
		}

		return false;
	}

	private async Task<bool> DoSynchronizeAsync()
	{
		// The local device update happens before the ping, so it takes effect even when the server
		// is unreachable; a failed ping skips models, entities and messages.
		await TryUpdateCustomerConfigurationAsync();

		if (!await TryPingServer())
		{
			return false;
		}

		await SynchronizeModels();

		await GetEntities();

		await _messageServiceFactory().UpdateUnreadMessagesCount();
		await _messageServiceFactory().SetMessageReceivedAtAsync();

		return true;
	}

	private async Task<bool> TryPingServer()
	{
		// RequestTimeoutInSeconds is static, so the 10-second value applies to any request made
		// while the ping runs; every failure is logged as a timeout and yields false.
		try
		{
			// Timeout reduzieren, wenn die Ping-Abfrage stattfindet
			RestClientBase.RequestTimeoutInSeconds = 10;

			await _pingRestClient.PingAsync();

			return true;
		}
		catch
		{
			_logger?.LogError("Ping Server Timeout");
		}
		finally
		{
			// Reset to 60 whether the ping succeeded or threw.
			RestClientBase.RequestTimeoutInSeconds = 60;
		}

		return false;
	}

	private async Task TryUpdateCustomerConfigurationAsync()
	{
		await _transactionService.ExecuteTaskInTransactionAsync(async unitOfWork =>
		{
			var configEntity = await unitOfWork.Repository<CustomerConfigurationEntity>().GetFirstOrDefaultAsync();

			// No configuration or no device list leaves everything unchanged, including the
			// logging cache.
			if (null == configEntity || configEntity.Devices == null)
			{
				return;
			}

			// #################### Doppel DeviceId aufräumen
			RemoveDoubleDeviceId(configEntity);

			// device finden ... (quasi Anmeldeid)
			var deviceId = await _deviceService.GetDeviceId();
			// SingleOrDefault throws if more than one entry carries the id, and that exception
			// propagates out to SynchronizeAsync.
			DeviceEntity? device = configEntity.Devices.SingleOrDefault(x => x.Id == deviceId);

			if (device == null)
			{
				_logger?.LogError("*******+++ Keine Device gefunden");

				return;
			}

			if (IsAnotherTokenInDb(device))
			{
				// The stored token is replaced only when the current token is non-blank and
				// differs; ShouldSync marks each such change.
				device.NotificationToken = _deviceService.CrossFirebasePushNotificationToken;
				configEntity.ShouldSync = true;
			}

			if (device.CustomerId == Guid.Empty)
			{
				device.CustomerId = configEntity.CustomerId;
				configEntity.ShouldSync = true;
			}

			var utcNow = DateTime.UtcNow;
			// LastAccessAt is written at most once per day: a stored 03:10 and a current 22:45 on
			// the same date leave it untouched.
			if (IsSameDay(device, utcNow) == false)
			{
				device.LastAccessAt = utcNow;
				configEntity.ShouldSync = true;
			}

			// The logging cache is filled only when a matching device was found.
			LoggingCacheService.SetDeviceId(device.Id);
			LoggingCacheService.SetCustomerId(configEntity.CustomerId);
		});
	}

	private void RemoveDoubleDeviceId(CustomerConfigurationEntity configEntity)
	{
		// Distinct uses DeviceEntity's equality; with three entries of which two are equal, the
		// count is 2 instead of 3, so the list is replaced.
		var distinctDevices = configEntity.Devices.Distinct();

		if (distinctDevices.Count() != configEntity.Devices.Count)
		{
			_logger?.LogError("*******+++ Doppel DeviceId gefunden: aufräumen.");

			configEntity.Devices = distinctDevices.ToList();
			configEntity.ShouldSync = true;
		}
	}

	/// <summary>
	/// Prüfung auf verschiedene Firebase-Token
	/// </summary>
	public bool IsAnotherTokenInDb(DeviceEntity device)
	{
		// For a stored "A" and a current "B" the result is true; a blank current token always
		// gives false, so it never overwrites the stored one.
		var isTokensTheSame = device.NotificationToken == _deviceService.CrossFirebasePushNotificationToken;
		var hasCrossFirebaseToken = !string.IsNullOrWhiteSpace(_deviceService.CrossFirebasePushNotificationToken);
		var isFcmTokenNotTheSameAsInDb = hasCrossFirebaseToken && !isTokensTheSame;

		return isFcmTokenNotTheSameAsInDb;
	}

	/// <summary>
	/// Prüfung ob es das heutige Datum ist
	/// </summary>
	public static bool IsSameDay(DeviceEntity device, DateTime utcNow)
	{
		// Only month, day and year are compared, as formatted strings; times of day are ignored
		// and LastAccessAt is not converted to UTC first.
		var result = device.LastAccessAt.ToString("MM:dd:yyyy") == utcNow.ToString("MM:dd:yyyy");

		return result;
	}

	private async Task SynchronizeModels()
	{
		Guid customerId;
		Dictionary<Guid, string> lastSyncTimes;

		// Customer id and last-sync times are read with a short-lived unit of work that is
		// disposed before the transaction starts.
		using (var unitOfWork = _unitOfWorkFactory())
		{
			customerId = await _modelSynchronisationService.GetCustomerIdAsync(unitOfWork);
			lastSyncTimes = await _modelSynchronisationService.GetLastSyncTimeAsync(unitOfWork, customerId);
		}

		await _transactionService.ExecuteTaskInTransactionAsync(async unitOfWork =>
		{
			var syncModelException = await _modelSynchronisationService.SynchronizeAppAsync(unitOfWork, customerId, lastSyncTimes);

			if (syncModelException != null)
			{
				// Rethrown so it leaves ExecuteTaskInTransactionAsync and reaches the handler in
				// SynchronizeAsync.
				throw syncModelException;
			}
		});
	}

	private async Task GetEntities()
	{
		await _transactionService.ExecuteTaskInTransactionAsync(async unitOfWork =>
		{
			// branch > in diesem sync einmalig (falls sich die daten verändern sollten ... oder der customer eingeschränkt wird ...)
			var branchIds = await GetBranchIdsAsync(unitOfWork);
			// Each id is fetched with its own call; ids are not deduplicated, so a branch can be
			// requested more than once.
			foreach (var branchId in branchIds)
			{
				await _itemSynchronisationService.GetItemsFromServerAsync<BranchEntity>(unitOfWork, null, branchId, new List<Exception>());
			}

			// doctors
			var doctorIds = await GetDoctorIdsAsync(unitOfWork);
			foreach (var doctorId in doctorIds)
			{
				await _itemSynchronisationService.GetItemsFromServerAsync<DoctorEntity>(unitOfWork, null, doctorId, new List<Exception>());
			}

			// enterprise - firma
			var enterpriseId = await GetEnterpriseIdAsync(unitOfWork);
			if (enterpriseId != null)
			{
				await _itemSynchronisationService.GetItemsFromServerAsync<EnterpriseEntity>(unitOfWork, null, enterpriseId, new List<Exception>());
			}
		});

		// Branding is applied after the transaction finishes.
		await _customizationService.SetBrandingAsync();
	}

	private static async Task<IList<Guid>> GetBranchIdsAsync(IUnitOfWork unitOfWork)
	{
		var result = new List<Guid>();

		// Only the first customer's branch is taken, followed by every appointment's branch; one
		// customer branch plus two appointments at that branch yields three entries.
		var customerBranchIds = await unitOfWork.Repository<CustomerEntity>().SelectAsync(x => x.BranchId);

		if (customerBranchIds.Any())
		{
			result.Add(customerBranchIds.First());
		}

		var appointmentBranchIds = await unitOfWork.Repository<AppointmentEntity>().SelectAsync(x => x.BranchId);

		foreach (var appointmentBranchId in appointmentBranchIds)
		{
			result.Add(appointmentBranchId);
		}

		return result;
	}

	private static async Task<IList<Guid>> GetDoctorIdsAsync(IUnitOfWork unitOfWork)
	{
		var customerEntity = await unitOfWork.Repository<CustomerEntity>().GetSingleOrDefaultAsync();

		// Without a customer the doctor list is empty, and GetEnterpriseIdAsync returns null, so
		// both fetches are skipped.
		if (customerEntity != null)
		{
			return customerEntity.Doctors.Select(x => x.DoctorId).ToList();
		}

		return new List<Guid>();
	}

	private static async Task<Guid?> GetEnterpriseIdAsync(IUnitOfWork unitOfWork)
	{
		var customerEntity = await unitOfWork.Repository<CustomerEntity>().GetSingleOrDefaultAsync();

		if (customerEntity != null)
		{
			return customerEntity.EnterpriseId;
		}

		return null;
	}

	/// <summary>
	/// aktuelle/n Benutzer/-in auf deaktiviert prüfen
	/// Benutzer-Konto wurde zentral gelöscht!
	/// Meldung kommt nur, wenn es offline zuvor keinen Benutzer gibt
	/// </summary>
	private async Task CheckUserAccountDeactivation(Exception exception)
	{
		try
		{
			// The message is matched by its prefix and suffix only, so any user name between them
			// qualifies.
			if (exception.Message.StartsWith("Gone: Benutzer") && exception.Message.EndsWith("ist deaktiviert!"))
			{
				_customizationService.IsAppReadonly = true;

				var branchName = await _branchServiceFactory().GetBranchNameAsync();

				_alertService.DisplayAlert(Labels.DeletedAccountTitle,
					string.Format(Labels.DeletedAccountMessage, branchName), "OK");
			}
		}
		catch
		{
			// Logs the original sync exception, not the one raised while showing the alert.
			_logger?.LogError(exception, "Synchronisation-CheckUserAccountDeactivation: Exception");
		}
	}
}
