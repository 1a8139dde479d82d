using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Input;
using ElvoRo.Utils;
using ElvoRo.Services.Core;

using ElvoRo.AppVersionManagement;
using ElvoRo.Database;
using ElvoRo.Database.V1;
using ElvoRo.Database.V2;
using ElvoRo.Services;
using ElvoRo.Interfaces;

using Common.Interfaces;

using ElvoRo.ViewModels;
using TalviRex.Helpers;
using TalviRex.Helpers.Interfaces;
using TalviRex.Helpers.Services;

using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Microsoft.Maui.Storage;

#if ANDROID && (PROD || UAT)
using Plugin.Firebase.Abstract.Interfaces;
using Plugin.Firebase.CloudMessaging;
using Plugin.Firebase.CloudMessaging.EventArgs;
using static Android.Util.EventLogTags;
#endif

using SyncServer.Contracts;
using SyncServer.Contracts.Interfaces;
using SyncServer.Contracts.Rest;
using SyncServer.Contracts.Services;
using SyncServer.Contracts.Services.Items;
using SyncServer.Contracts.Services.Models;

using TalviRex.Contracts.Next.Interfaces;
using TalviRex.Contracts.Next.REST;
using TalviRex.Contracts.Next.REST.V2;


using Command = Microsoft.Maui.Controls.Command;

namespace ElvoRo;

[SuppressMessage("ReSharper", "PartialTypeWithSinglePart")]
public partial class App : Application, IApplication
{
    private static IServiceCollection? _services;

    public static void InitializeLazySingletonServicesByVersion(AppVersion version)
    {
        _services.InitializeLazySingletonServicesByVersion(version);
    }

    public static TViewModel? GetViewModel<TViewModel>() where TViewModel : ViewModelBase
        => Application.Current!.Handler.MauiContext!.Services.GetService<TViewModel>();

    public static TService? GetService<TService>() where TService : class
        => Application.Current?.Handler.MauiContext!.Services.GetService<TService>();

    public App()
    {
        InitializeComponent();

#pragma warning disable VSTHRD101 // lambda
        
        OpenHomeCommand = new Command(async () => await OpenHomeAsync());
        OpenPostfachCommand = new Command(async () => await OpenPostfachAsync());
        OpenMeineTermineCommand = new Command(async () => await OpenMeineTermineAsync());
        OpenMeinProfilCommand = new Command(async () => await OpenMeinProfilAsync());
        OpenMenuCommand = new Command(async () => await OpenMenuAsync());

        try
        {
#if ANDROID && (PROD || UAT)
            if (CrossFirebaseCloudMessaging.IsSupported)
            {
                _ = Task.Run(async () =>
                {
                    try
                    {
                        await CrossFirebaseCloudMessaging.Current.CheckIfValidAsync();
                        await SaveFcmTokenAsync();
                        await TryAskPermissionForNotificationAsync();
                    }
                    catch (Exception ex)
                    {
                        GetService<ILogger<App>>()?.LogWarning(ex, "Configure1 FirebaseCloud");
                    }
                }).ConfigureAwait(false);
            }
#endif
        }
        catch (Exception ex)
        {
            GetService<ILogger<App>>()?.LogWarning(ex,
                "Configure2 FirebaseCloud");
        }
#pragma warning restore VSTHRD101
        MainPage = new Views.DummyPage();
    }

    protected override Window CreateWindow(IActivationState? activationState)
    {
        if (MainPage == null)
        {
            MainPage = new AppShell();
        }

        return base.CreateWindow(activationState);
    }

    private static async Task SaveFcmTokenAsync()
    {
        await Task.Delay(0);
#if ANDROID && (PROD || UAT)
        var deviceService = GetService<IDeviceService>();
        var crossFirebaseCloudMessagingToken = await CrossFirebaseCloudMessaging.Current.GetTokenAsync();

        deviceService.CrossFirebasePushNotificationToken = crossFirebaseCloudMessagingToken;
#endif
    }

    public static void SetupServices(IServiceCollection serviceCollection)
    {
        _services = serviceCollection;

        serviceCollection
            .AddTransient<MeineDokumenteViewModel>()
            .AddTransient<MeineHoersystemeViewModel>()
            .AddTransient<MeineKontaktlinsenViewModel>()
            .AddTransient<MeineBrillenViewModel>()
            .AddTransient<ThirdPartyLicensesViewModel>()
            .AddTransient<SettingAndInfoViewModel>()
            .AddTransient<PinAendernViewModel>()
            .AddTransient<UpdateViewModel>()
            .AddTransient<RegisterUserViewModel>()
            .AddTransient<RegisterViewModel>()
            .AddTransient<LoginViewModel>()
            .AddTransient<WebViewModel>()
            .AddTransient<BookAppointmentViewModel>()
            .AddTransient<MeineTermineViewModel>()
            .AddTransient<MeinTerminViewModel>()
            .AddTransient<SettingsViewModel>()
            .AddTransient<DatenschutzViewModel>()
            .AddTransient<ImpressumViewModel>()
            .AddTransient<EditMeinProfilViewModel>()
            .AddTransient<MeinProfilViewModel>()
            .AddTransient<PostfachReadMessageViewModel>()
            .AddTransient<PostfachSendMessageViewModel>()
            .AddTransient<PostfachViewModel>()
            .AddTransient<ServiceplanViewModel>()
            .AddTransient<MeineFernbedienungenViewModel>()
            .AddTransient<MeinArztViewModel>()
            .AddTransient<MeineFilialeViewModel>()
            .AddTransient<AudiogramsViewModel>()
            .AddTransient<HomeViewModel>()
            .AddTransient<HoertrainingViewModel>()
            .AddTransient<RatgeberViewModel>()
            .AddTransient<BonusKarteViewModel>()
            .AddTransient<FilialsucheViewModel>();

        RegisterServicesCore(serviceCollection);
        RegisterServicesByVersion(serviceCollection);
        
        RegisterSpecificServicesForVersion1(serviceCollection);
        RegisterSpecificServicesForVersion2(serviceCollection);
    }

    private static void RegisterServicesByVersion(IServiceCollection services)
    {
        services
            .AddLazySingletonServicesByVersion<IAudiogramService, AudiogramServiceV1, AudiogramServiceV2>()
            .AddLazySingletonServicesByVersion<IOrderService, OrderServiceV1, OrderServiceV2>()
            .AddLazySingletonServicesByVersion<IHearingSystemService, HearingSystemServiceV1, HearingSystemServiceV2>()
            .AddLazySingletonServicesByVersion<IGlassesService, GlassesServiceV1, GlassesServiceV2>()
            .AddLazySingletonServicesByVersion<ICustomerConfigurationService, CustomerConfigurationServiceV1,
                CustomerConfigurationServiceV2>()
            .AddLazySingletonServicesByVersion<IContactLensService, ContactLensServiceV1, ContactLensServiceV2>()
            .AddLazySingletonServicesByVersion<IRegistrationService, RegistrationServiceV1,
                RegistrationServiceV2>()
            .AddLazySingletonServicesByVersion<ISynchronisationService, SynchronisationServiceV1,
                SynchronisationServiceV2>()
            .AddLazySingletonServicesByVersion<IMessageService, MessageServiceV1, MessageServiceV2>()
            .AddLazySingletonServicesByVersion<IDoctorService, DoctorServiceV1, DoctorServiceV2>()
            .AddLazySingletonServicesByVersion<ICustomerService, CustomerServiceV1, CustomerServiceV2>()
            .AddLazySingletonServicesByVersion<IBranchService, BranchServiceV1, BranchServiceV2>()
            .AddLazySingletonServicesByVersion<IEnterpriseService, EnterpriseServiceV1, EnterpriseServiceV2>()
            .AddLazySingletonServicesByVersion<IAppointmentService, AppointmentServiceV1, AppointmentServiceV2>()
            .AddLazySingletonServicesByVersion<IDatabaseService, DatabaseServiceV1, DatabaseServiceV2>();

        services.AddLazyTranscientServicesByVersion<IUnitOfWork, SqliteUnitOfWorkV1, SqliteUnitOfWorkV2>()
            .AddLazyTranscientServicesByVersion<DatabaseContextBase, DatabaseContextV1, DatabaseContextV2>();
    }

    private static void RegisterServicesCore(IServiceCollection services)
    {
        services
            .AddFactory<IDrawAudiogramHelper, DrawAudiogramHelper>();
        services
            .AddSingleton<IPermissionService, PermissionService>()
            .AddSingleton<IToastService, ToastService>()
            .AddSingleton<IBackendKindService, BackendKindService>()
            .AddSingleton<IDispatcherWrapper, DispatcherWrapper>()
            .AddSingleton<IResourcesWrapper, ResourcesWrapper>()
            .AddSingleton<IMigrationService, MigrationService>()
            .AddSingleton<IDeviceService, DeviceService>()
            .AddSingleton<IMapperService, MapperService>()
            .AddSingleton<ITransactionService, TransactionService>()
            .AddSingleton<IAlertService, AlertService>()
            .AddSingleton<ILocalisationService, LocalisationService>()
            .AddSingleton<IResourcesVectorGraphicService, ResourcesVectorGraphicService>()
            .AddSingleton<ILoginService, LoginService>()
            .AddSingleton<ILoggingService, LoggingService>()
            .AddSingleton<ILogger, LoggingService>()
            .AddSingleton<IUpdateService, UpdateService>()
            .AddSingleton<ICustomizationService, CustomizationService>()
            .AddTransient<ISKCanvasView, SKCanvasViewContainer>()
            .AddTransient<MeineAuftraegeViewModel>()
            .AddSingleton<AppShellViewModel>()
            .AddSingleton<ParamContainer>()
            .AddSingleton<ISecureStorage>(serviceCollection => SecureStorage.Default)
            .AddSingleton<IApplication>((serviceCollection => (IApplication)Current!))
            .AddSingleton(typeof(ILogger<>), typeof(LoggingService<>))
            .AddHttpClient();
    }

    public static void RegisterSpecificServicesForVersion1(IServiceCollection services)
    {
        services
            .AddSingleton<IModelSyncConfigService, ModelSyncConfigService>()
            .AddSingleton<IRsaEncryptionService, RsaEncryptionService>()
            .AddSingleton<ISimpleEncryptionService, SimpleEncryptionService>()
            .AddSingleton<IAesEncryptionService, AesEncryptionService>()
            .AddSingleton<ISerializationService, SerializationService>()
            .AddSingleton<IPingRestClient, PingRestClient>()
            .AddSingleton<IItemRestClient, ItemRestClient>()
            .AddSingleton<IModelRestClient, ModelRestClient>()
            .AddSingleton<IRightsRestClient, RightsRestClient>()
            .AddSingleton<IItemSynchronisationService, ItemSynchronisationService>()
            .AddSingleton<IModelSynchronisationService, ModelSynchronisationService>()
            .AddSingleton<IModelRegistrationService, ModelRegistrationService>();

        SyncServer.Contracts.Rest.RestClientBase.BaseUrl = Environment.GetEnvironmentVariable("ELVORO_SYNC_URL") ?? "https://sync.example/";
        SyncServer.Contracts.Rest.RestClientBase.RequestTimeoutInSeconds = 60;
    }

    /// <summary>
    /// Registration of services from `TalviRex.Contracts` library
    /// </summary>
    public static void RegisterSpecificServicesForVersion2(IServiceCollection services)
    {
        services.AddSingleton<IQrCodeService, QrCodeService>()
            .AddSingleton<ISimpleEncryptionV2Service, SimpleEncryptionV2Service>()
            .AddSingleton<ICustomerRestClientV2, CustomerRestClientV2>()
            .AddSingleton<IDocumentMetadataService, DocumentMetadataServiceV2>()
            .AddSingleton<IServiceplanService, ServiceplanServiceV2>();
        TalviRex.Contracts.Next.REST.RestClientBase.RequestTimeoutInSeconds = 60;
        // Before any backend kind is chosen (a V1 phone never chooses one while it registers).
        TalviRex.Contracts.Next.REST.RestClientBase.BaseUrl = Environment.GetEnvironmentVariable("ELVORO_BACKEND_URL") ?? TalviRex.Contracts.Next.REST.RestClientBase.BaseUrl;
    }

    private static async Task TryAskPermissionForNotificationAsync()
    {
        var permissionService = GetService<IPermissionService>()!;
        if (await permissionService.CheckPushNotificationAsync() == false)
        {
            await permissionService.AskUserForPushNotificationAsync();
        }
    }

    protected override async void OnStart()
    {
        var localisationService = GetService<ILocalisationService>()!;

        var registeredVersion = GetRegisteredAppVersion();

        if (registeredVersion == AppVersion.Unknow)
        {
            MainPage = new Views.RegisterPage();
            return;
        }
        
        InitializeLazySingletonServicesByVersion(registeredVersion);
        
        bool isLoggedIn;
        try
        {
            await TrySetBackend();
            await CustomizationService.SetBrandingFromSecureStorageAsync();
            isLoggedIn = await TryLoginAsync();
        }
        catch (Exception ex)
        {
            GetService<ILogger<App>>()?.LogWarning(ex, "OnStart login");
            isLoggedIn = false;
        }

        if (isLoggedIn == false)
        {
            MainPage = new Views.LoginPage();
            return;
        }

        MainPage = new AppShell();

        var currentDisplayOrientation = DeviceInfo.DeviceType;
    }

    private static async Task TrySetBackend()
    {
        await GetService<IBackendKindService>()!.InitializeBackendKindAsync();
    }
    
    public static AppVersion GetRegisteredAppVersion()
    {

        if (RegistrationHelper.IsDeviceRegistrated() == false)
        {
            return AppVersion.Unknow;
        }
        if (File.Exists(DatabaseServiceV2.DefaultDbPath))
        {
            return AppVersion.V2;
        }

        if (File.Exists(DatabaseServiceV1.DefaultDbPath))
        {
            return AppVersion.V1;
        }
        return AppVersion.Unknow;
    }
    
    private static async Task<bool> TryLoginAsync()
    {
        var loginService = GetService<ILoginService>()!;
        return await loginService.TryLoginAsync();
    }

    protected override void OnSleep()
    {
    }

    protected override void OnResume()
    {
        var deviceRegistrated = RegistrationHelper.IsDeviceRegistrated();
        if (deviceRegistrated==false)
        {
            return;
        }
        if (Microsoft.Maui.Controls.Shell.Current?.CurrentPage is IHaveRefresh refreshPage)
        {
            refreshPage.RefreshPage();
        }
    }

    private static string? _counter;

    private ICustomizationService? _customizationService;
    public ICustomizationService CustomizationService 
    {
        get
        {
            _customizationService ??= GetService<ICustomizationService>()!;
            return _customizationService;
        }
    }

    public ICommand OpenMenuCommand { get; }

    private static async Task OpenMenuAsync()
    {
        Microsoft.Maui.Controls.Shell.Current.FlyoutBehavior = FlyoutBehavior.Locked;
        Microsoft.Maui.Controls.Shell.Current.FlyoutBehavior = FlyoutBehavior.Flyout;
        Microsoft.Maui.Controls.Shell.Current.FlyoutIsPresented = true;
        await ((AppShell)Microsoft.Maui.Controls.Shell.Current).RefreshWelcomeMessage();
    }

    public ICommand OpenHomeCommand { get; }

    private async Task OpenHomeAsync()
    {
        await Microsoft.Maui.Controls.Shell.Current.GoToAsync("HomePage");
    }

    public ICommand OpenPostfachCommand { get; }

    private async Task OpenPostfachAsync()
    {
        await Microsoft.Maui.Controls.Shell.Current.GoToAsync(nameof(Views.PostfachPage));
    }

    public ICommand OpenMeineTermineCommand { get; }

    private async Task OpenMeineTermineAsync()
    {
        await Microsoft.Maui.Controls.Shell.Current.GoToAsync(nameof(Views.MeineTerminePage));
    }

    public ICommand OpenMeinProfilCommand { get; }

    private async Task OpenMeinProfilAsync()
    {
        await Microsoft.Maui.Controls.Shell.Current.GoToAsync(nameof(Views.MeinProfilPage));
    }

    public string? Counter
    {
        get => _counter;
        private set => _counter = value;
    }

    public bool IsCounterVisible => string.IsNullOrWhiteSpace(Counter) == false;

    public void UpdateCounter(string count)
    {
        if (_counter == count)
        {
            return;
        }

        Application.Current!.Dispatcher.Dispatch(() =>
        {
            try
            {
                Counter = count;
                OnPropertyChanged(nameof(Counter));
                OnPropertyChanged(nameof(IsCounterVisible));
            }
            catch (Exception ex)
            {
                GetService<ILogger<App>>()?.LogError(ex, "Error in 'UpdateCounter'.");
            }
        });
    }
}
