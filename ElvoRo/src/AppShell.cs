/*
 * Hosts the app's Shell: it registers every page type as a route under its class name, starts app
 * initialization in the background, and filters each navigation. Before a navigation proceeds,
 * OnNavigating fetches the resource wrapper again, recolours the three bottom tab backgrounds,
 * cancels moves to the page already shown, and turns absolute "//" targets into a second, relative
 * navigation. The static resource wrapper is shared by all instances and must be set before
 * HighlightActiveBottomMenu runs, which OnNavigating does itself. The static URI helpers hold the
 * string rules these checks use.
 */
#nullable disable
using Microsoft.Extensions.Logging;
using ElvoRo.Interfaces;
using ElvoRo.ViewModels;
using ElvoRo.Views;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;

namespace ElvoRo;

public partial class AppShell : Shell
{
    /// <summary>
    /// The same instance is the page's BindingContext, so RefreshWelcomeMessage updates the values
    /// the flyout shows.
    /// </summary>
    private AppShellViewModel _viewModel;
    /// <summary>
    /// Static and replaced on every navigation; HighlightActiveBottomMenu throws while it is null.
    /// </summary>
    private static IResourcesWrapper _resourcesWrapper;

    public static void SetResourceWrapper(IResourcesWrapper resourcesWrapper)
    {
        _resourcesWrapper = resourcesWrapper;
    }

    public AppShell()
    {
        Initialize();
        // The task is neither awaited nor observed, so the constructor returns at once and
        // initialization errors do not reach the caller.
        Task.Run(() => AppShellInitializer.InitializeAppAsync()).ConfigureAwait(false);
    }

    protected void Initialize()
    {
        // Assigned before InitializeComponent so markup bindings resolve against this view model.
        BindingContext = _viewModel = App.GetViewModel<AppShellViewModel>();
        InitializeComponent();
        FlyoutHeaderTemplate = CreateFlyoutHeaderTemplate();

        // Each route is the page's class name, so navigation strings such as "LoginPage" must
        // match type names exactly.
        RegisterRoute<RegisterUserPage>();
        RegisterRoute<RegisterPage>();
        RegisterRoute<LoginPage>();
        RegisterRoute<UpdatePage>();
        RegisterRoute<HomePage>();
        RegisterRoute<MeineFilialePage>();
        RegisterRoute<MeinArztPage>();
        RegisterRoute<MeineFernbedienungenPage>();
        RegisterRoute<PostfachPage>();
        RegisterRoute<PostfachSendMessagePage>();
        RegisterRoute<PostfachReadMessagePage>();
        RegisterRoute<MeineAuftraegePage>();
        RegisterRoute<MeinProfilPage>();
        RegisterRoute<EditMeinProfilPage>();
        RegisterRoute<MeineTerminePage>();
        RegisterRoute<MeinTerminPage>();
        RegisterRoute<BookAppointmentPage>();
        RegisterRoute<AudiogramsPage>();
        RegisterRoute<MeineHoersystemePage>();
        RegisterRoute<HoertrainingPage>();
        RegisterRoute<ServiceplanPage>();
        RegisterRoute<MeineBrillenPage>();
        RegisterRoute<MeineKontaktlinsenPage>();
        RegisterRoute<ImpressumPage>();
        RegisterRoute<DatenschutzPage>();
        RegisterRoute<SettingsPage>();
        RegisterRoute<PinAendernPage>();
        RegisterRoute<WebPage>();
        RegisterRoute<SettingAndInfoPage>();
        RegisterRoute<ThirdPartyLicensesPage>();
        RegisterRoute<MeineDokumentePage>();
        RegisterRoute<RatgeberPage>();
        RegisterRoute<BonusKartePage>();
        RegisterRoute<FilialsuchePage>();
    }

    /// <summary>
    /// The attribute keeps the public parameterless constructor when trimming, so Routing can still
    /// create the page.
    /// </summary>
    private static void RegisterRoute<[DynamicallyAccessedMembers(DynamicallyAccessedMemberTypes.PublicParameterlessConstructor)] TPage>()
        where TPage : ContentPage
    {
        var pageType = typeof(TPage);
        Routing.RegisterRoute(pageType.Name, pageType);
    }

    public async Task RefreshWelcomeMessage()
    {
        await _viewModel.UpdateWelcomeMessage();
    }

    private async void OnLogoutClicked(object sender, EventArgs e)
    {
        // The target is relative, so OnNavigating passes it on without rerouting.
        await Shell.Current.GoToAsync("LoginPage");
    }

    protected override void OnNavigating(ShellNavigatingEventArgs args)
    {
        try
        {
            var currentUri = GetCurrentUri();
            var targetUri = GetTargetUri(args);

            SetResourceWrapper(App.GetService<IResourcesWrapper>());
            // Runs before the same-page check, so cancelled navigations recolour too; a raw
            // "//HomePage" matches no case, so all tabs go inactive until the rerouted "HomePage"
            // navigation highlights Home.
            HighlightActiveBottomMenu(targetUri);

            // Example: current page HomePage and target "//HomePage" both reduce to "HomePage", so
            // the navigation is cancelled.
            if (AreSameUri(currentUri, targetUri))
            {
                CancelNavigation(args);
                return;
            }

            // Example: "//PostfachPage" is cancelled and reissued as "PostfachPage", which no
            // longer starts with "//" and reaches the base handler. The new navigation is not
            // awaited.
            if (Shell.Current != null && IsFlyoutMenu(args))
            {
                CancelNavigation(args);
                Shell.Current.GoToAsync(GetTargetUriWithoutSlash(args));
                return;
            }

            base.OnNavigating(args);
        }
        catch (Exception ex)
        {
            // The error is logged and swallowed. The base handler is not called, so a failure here
            // skips normal navigation handling.
            App.GetService<ILogger<AppShell>>()?.LogError(ex, "Navigation Error");
        }
    }

    protected override void OnNavigated(ShellNavigatedEventArgs args)
    {
        base.OnNavigated(args);
    }

    /// <summary>
    /// Calls to this method, and their arguments, are left out of builds that do not define DEBUG.
    /// </summary>
    [Conditional("DEBUG")]
    private static void DisplayNavigationStackInLog()
    {
        if (Application.Current.MainPage == null)
        {
            return;
        }

        var navigationHistory = string.Empty;
        // Example: a stack of [null, LoginPage] builds "/Home/LoginPage", which becomes
        // "/Home/Login" below.
        foreach (var page in Application.Current.MainPage.Navigation.NavigationStack)
        {
            if (page == null)
            {
                navigationHistory += "/Home";
            }
            else
            {
                navigationHistory = navigationHistory + "/" + page.GetType().Name;
            }
        }

        // Removes every "Page" substring, not only suffixes.
        navigationHistory = navigationHistory.Replace("Page", string.Empty);
        App.GetService<ILogger<AppShell>>()?.LogDebug("Navigation Completed. History: {navigationHistory}", navigationHistory);
    }

    public static string GetArguments(ShellNavigatingEventArgs args)
    {
        return args.Target.Location.Query;
    }

    private void CancelNavigation(ShellNavigatingEventArgs args)
    {
        // The cancelled args still go to the base handler, the same as an uncancelled navigation.
        args.Cancel();
        base.OnNavigating(args);
    }

    public static string GetTargetUriWithoutSlash(ShellNavigatingEventArgs args)
    {
        return RemoveSlash(GetTargetUri(args));
    }

    public static bool IsFlyoutMenu(ShellNavigatingEventArgs args)
    {
        // Any target beginning with "//" counts, including "//LoginPage" from logout.
        return GetTargetUri(args).StartsWith("//");
    }

    private static string GetCurrentUri()
    {
        // Returns the page's class name, which matches its route, or null when no shell or page
        // exists yet.
        return Shell.Current?.CurrentPage?.GetType()?.Name;
    }

    public static bool AreSameUri(string uri1, string uri2)
    {
        // Null-tolerant: two nulls compare equal, and null never equals a string.
        return RemoveSlash(uri1) == RemoveSlash(uri2);
    }

    public static string RemoveSlash(string uri)
    {
        // Removes every "//", not only a leading one: "//A//B" becomes "AB".
        return uri?.Replace("//", string.Empty);
    }

    public static string GetTargetUri(ShellNavigatingEventArgs args)
    {
        var targetUri = args?.Target?.Location?.OriginalString ?? string.Empty;
        // Example: "//HomePage/MeinArztPage" collapses to "//HomePage", so the sub-path is dropped
        // before the comparison and rerouting.
        if (targetUri.StartsWith("//HomePage/"))
        {
            targetUri = "//HomePage";
        }

        return targetUri;
    }

    public static void HighlightActiveBottomMenu(string targetUri)
    {
        if (_resourcesWrapper == null)
        {
            throw new InvalidOperationException("Resource wrapper is not set.");
        }

        // The as casts yield null when a key is missing or not a Color, and that null is then
        // written into the tab keys.
        var inactiveColor = _resourcesWrapper.GetApplicationProperty("BackgroundColorLightGray") as Color;
        var activeColor = _resourcesWrapper.GetApplicationProperty("ActiveTabMenuBackgroundColor") as Color;

        // Tabs are reset first, so at most one ends up active and unknown targets leave all three
        // inactive.
        _resourcesWrapper.SetApplicationProperty("HomeTabMenuBackgroundColor", inactiveColor);
        _resourcesWrapper.SetApplicationProperty("MeineTermineTabMenuBackgroundColor", inactiveColor);
        _resourcesWrapper.SetApplicationProperty("PostfachTabMenuBackgroundColor", inactiveColor);

        switch (targetUri)
        {
            case "MeineTerminePage":
                _resourcesWrapper.SetApplicationProperty("MeineTermineTabMenuBackgroundColor", activeColor);
                break;
            case "PostfachPage":
                _resourcesWrapper.SetApplicationProperty("PostfachTabMenuBackgroundColor", activeColor);
                break;
            case "HomePage":
                _resourcesWrapper.SetApplicationProperty("HomeTabMenuBackgroundColor", activeColor);
                break;
        }
    }
}
