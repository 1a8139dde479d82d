/*
 * Supplies the shell's flyout bindings, namely the welcome message, the user short name and a
 * logout command, all taken from the token service. Logout clears the push provider, logs the
 * token out, then navigates to the login page.
 */
#nullable disable
namespace ElvoRo.ViewModels;

public partial class AppShellViewModel : BaseViewModel
{
    private readonly ITokenService tokenService;
    private readonly IAppShell appShell;
    private string? welcomeMessage;
    private string userShortName;

    public ICommand LogoutCommand { get; private set; }
    public string WelcomeMessage
    {
        get => welcomeMessage;
        set => SetProperty(ref welcomeMessage, value);
    }
    public string UserShortName
    {
        get => userShortName;
        set => SetProperty(ref userShortName, value);
    }

    public AppShellViewModel(BaseViewModelParameter parameters, ITokenService tokenService, IAppShell appShell)
        : base(parameters)
    {
        this.tokenService = tokenService;
        this.appShell = appShell;
        CreateCommands();
        // Not awaited, so the constructor returns before both values are loaded.
        UpdateWelcomeMessage().ConfigureAwait(false);
    }

    protected override async Task CreateSubscriptionsAsync()
    {
        // Makes sure the collection exists before the base class adds to it.
        Subscriptions ??= [];
        await base.CreateSubscriptionsAsync();
    }

    private void CreateCommands()
    {
        LogoutCommand = new Command<object?>(async (parameter) => await ExecuteOnLogoutClicked(parameter));
    }

    private async Task ExecuteOnLogoutClicked(object parameter)
    {
        // Only a tap recognizer whose CommandParameter is "bottomSheetMenu" triggers logout; any
        // other parameter does nothing.
        if (parameter is not TapGestureRecognizer { CommandParameter: "bottomSheetMenu" })
        {
            return;
        }

        await WebApiService.SetPushNotificationTokenByProviderType(PushNotificationProviderTypeConstants.NONE);
        await TokenService.LogOutToken();
        // The absolute route is rerouted by AppShell.OnNavigating into a relative "LoginPage"
        // navigation.
        await Shell.Current.GoToAsync("//LoginPage");
    }

    public async Task UpdateWelcomeMessage()
    {
        WelcomeMessage = await tokenService.GetWelcomeMessage();
        // Falls back to the localized "User" text when the service is missing or has no stored
        // name.
        UserShortName = App.GetService<ITokenService>()?.GetCurrentShortNameStored() ?? ResourcesWrapper.Get("User");
    }
}
