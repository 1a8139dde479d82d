/*
 * Most tests run the app process on a copy of the registered phone, starting after the PIN and the
 * home page, and assert on the printed screen. Two tests call app code in-process. One checks
 * bottom-bar highlighting through a dictionary that implements the resources wrapper, and the
 * other checks the update service's version comparison. Tests that change the shared store, such
 * as the store version, set it back afterwards. One test registers a second customer on its own
 * phone folder. An optional settings dictionary passes extra named values to the process, such as
 * the list of installed apps.
 */
using ElvoRo.Resources;
using ElvoRo.Services.Core;
using ElvoRo.Utils;
using Newtonsoft.Json.Linq;
using TalviRex.Helpers.Services;
using TalviRexServer;
using static ElvoRo.Tests.RegistrationTests;

namespace ElvoRo.Tests;

/// <summary>
/// The menu and bottom bar, settings and info (log level, test area, update check), privacy,
/// imprint and licences, the remote-control apps and the pages reached only by their route, from
/// the program's start on a registered phone.
/// </summary>
public class MenuAndSettingsTests(RegisteredPhone registered) : IClassFixture<RegisteredPhone>, IDisposable
{
    /// <summary>
    /// Each test instance works on its own copy of the fixture's phone, deleted in Dispose.
    /// </summary>
    private readonly string _phone = registered.CopyOfPhone();

    public void Dispose() => Directory.Delete(_phone, true);

    [Fact]
    public async Task EveryMenuEntry_OpensItsPage_AndTheBottomBarOpensItsTabs()
    {
        (string Entry, string Page)[] menu =
        [
            (Labels.Contact2, "MeineFilialePage"), (Labels.MyHearingSystems, "MeineHoersystemePage"), (Labels.MyGlasses, "MeineBrillenPage"),
            (Labels.MyContactlens, "MeineKontaktlinsenPage"), (Labels.MyOrders, "MeineAuftraegePage"), (Labels.MyHearingAssets, "AudiogramsPage"),
            (Labels.MyHNODoctor, "MeinArztPage"), (Labels.MyEyeDoctor, "MeinArztPage"), (Labels.MyAppointments, "MeineTerminePage"),
            (Labels.MyRemotes, "MeineFernbedienungenPage"), (Labels.MyServiceplan, "ServiceplanPage"), (Labels.Postbox, "PostfachPage"),
            (Labels.MyDocuments, "MeineDokumentePage"), (Labels.MyProfile, "MeinProfilPage"), (Labels.Settings, "SettingAndInfoPage"), (Labels.Overview, "HomePage"),
        ];

        // Each page is titled as its entry, but for the settings page.
        string Shown((string Entry, string Page) x) => $"=== {(x.Entry == Labels.Settings ? Labels.SettingsAndInfo : x.Entry)} [{x.Page}] ===";
        // For each entry, the run opens the menu, taps the entry and waits for its title line,
        // then taps the three bottom-bar icons.
        var screen = await Run([.. menu.SelectMany(x => new[] { "menu", $"tap {x.Entry}", $"wait {Shown(x)}" }),
            "tap calendar.png", "wait [MeineTerminePage]", "tap mail.png", "wait [PostfachPage]", "tap home.png", "wait [HomePage]"]);

        Assert.Contains("--- Menü ---\nHallo Maria Muster", screen);
        // Page titles are the lines that start with ===, and repeated neighbouring titles are
        // merged so only page changes remain.
        var pages = screen.Split('\n').Where(x => x.StartsWith("=== ", StringComparison.Ordinal)).ToList();
        var visited = pages.Where((x, i) => i == 0 || pages[i - 1] != x).ToList();
        Assert.All(menu, x => Assert.Contains(Shown(x), visited));
        // The last three page changes must be the bottom-bar tabs in the order they were tapped.
        Assert.Equal([Shown((Labels.MyAppointments, "MeineTerminePage")), Shown((Labels.Postbox, "PostfachPage")), Shown((Labels.Overview, "HomePage"))], visited.TakeLast(3));
    }

    [Fact]
    public void TheBottomBar_MarksTheTabOfThePageGoneTo()
    {
        // Both colours are set in advance, so the shell has an inactive colour and an active
        // colour to assign.
        var resources = new ApplicationResources { ["BackgroundColorLightGray"] = Colors.LightGray, ["ActiveTabMenuBackgroundColor"] = Colors.DarkGray };
        // The shell writes the tab colours through this wrapper, so the test can read back what it
        // set.
        AppShell.SetResourceWrapper(resources);

        AppShell.HighlightActiveBottomMenu("PostfachPage");
        // Tabs returns the colours of home, appointments and mailbox in that order, so the mailbox
        // page marks the third.
        Assert.Equal([Colors.LightGray, Colors.LightGray, Colors.DarkGray], resources.Tabs());

        AppShell.HighlightActiveBottomMenu("MeineTerminePage");
        Assert.Equal([Colors.LightGray, Colors.DarkGray, Colors.LightGray], resources.Tabs());

        AppShell.HighlightActiveBottomMenu("MeinProfilPage");
        // A page without a tab leaves all three tabs inactive.
        Assert.Equal([Colors.LightGray, Colors.LightGray, Colors.LightGray], resources.Tabs());
    }

    [Fact]
    public async Task LogLevel_UnlocksWithTheHourCodeOnly_AndTraceHoldsForTheNextStart()
    {
        // Five taps on the version line open the code prompt.
        string[] unlock = ["menu", $"tap {Labels.Settings}", "wait App-Version", .. Enumerable.Repeat("tap App-Version: 1.0.0 Build 0", 5)];

        // The first run enters a wrong code (the hour code plus one), then the right one, chooses
        // TRACE and confirms; the second run needs only the right code.
        var first = await Run([.. unlock, $"type = {HourCode() + 1}", $"type = {HourCode()}", "tap TRACE", "answer OK"]);
        var second = await Run([.. unlock, $"type = {HourCode()}", "wait TRACE"]);

        // The last echoed entry must be the wrong code, and the level list must appear after it;
        // if the list appeared earlier, the range would be reversed and throw.
        var wrong = first[first.LastIndexOf("<: ", StringComparison.Ordinal)..first.IndexOf("ERROR (Default)", StringComparison.Ordinal)];
        Assert.Contains($"<: {HourCode() + 1}>", wrong);
        Assert.Contains("Das LogLevel Trace wird bei dem nächhsten App-Neustart aktiviert.", first);
        // In the second run TRACE is already selected, and the test area is not shown.
        Assert.Contains("( ) ERROR (Default)\n( ) DEBUG\n(•) TRACE", second);
        Assert.DoesNotContain("Exception testen", second);
    }

    [Fact]
    public async Task TestArea_ShowsOutsideProduction_AndSendsATestException()
    {
        // This uses a separate phone folder that is registered from scratch, not a copy of the
        // fixture's phone.
        var phone = Directory.CreateTempSubdirectory("elvoro-phone").FullName;
        var customerId = Guid.NewGuid();
        var token = Guid.NewGuid().ToString("N");
        lock (registered.Store.Lock)
        {
            registered.Shop.Create("Customers", JObject.FromObject(new { Id = customerId, registered.BranchId, FirstName = "Dora", LastName = "Dev" }),
                new CustomerAccount { CustomerId = customerId, RegistrationToken = token, Pin = "1357" });
        }
        // A code for the development backend: its token starts with that backend's name.
        var qrCode = Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(new QrCodeService(new SimpleEncryptionV2Service()).CreateUtf8QrCode("DevSlot" + token, "1357")));

        // Registering with that code and PIN leads to the home page, where the settings page must
        // offer the test area.
        var screen = await AppProcess.RunAsync(phone, registered.BackendUrl, [.. RegisterCommands(qrCode, "1357"), "wait [HomePage]",
            "menu", $"tap {Labels.Settings}", "wait Exception testen", "tap Exception testen", "wait Ein Fehler wurde zum Testen gesendet!"]);

        Assert.Contains("Ein Fehler wurde zum Testen gesendet!", screen);
        // The sent error is checked in the files the app wrote under its cache, and one of them
        // must name the method that raised it.
        Assert.Contains(Directory.GetFiles(Path.Combine(phone, "cache", "sentry")), x => File.ReadAllText(x).Contains("GenerateException"));
        Directory.Delete(phone, true);
    }

    [Fact]
    public async Task PrivacyImprintAndLicences_ShowTheirTexts_AndOpenTheirLinks()
    {
        var screen = await Run("menu", $"tap {Labels.Settings}", "wait App-Version", $"tap {Labels.Privacy}", "wait Filiale Lindenallee",
            "tap Anschriften der Datenschutz-Aufsichtsbehörden (BfDI)", "tap Datenschutz-Grundverordnung (DSGVO)", "back", $"tap {Labels.Imprint}", "wait Anbieterkennzeichnung",
            "back", $"tap {Labels.ThirdPartyLicenses}", "wait Newtonsoft.Json", "tap https://github.com/JamesNK/Newtonsoft.Json", "wait öffnet");

        Assert.Contains("Verantwortliche Stelle\nFiliale Lindenallee\nLindenallee 2\n10115 Berlin", screen);
        Assert.Contains("[Android] öffnet im Browser https://www.bfdi.bund.de/DE/Service/Anschriften/Laender/Laender-node.html", screen);
        Assert.Contains("[Android] öffnet im Browser https://dsgvo-gesetz.de/", screen);
        Assert.Contains("=== Impressum [ImpressumPage] ===", screen);
        Assert.Contains("Newtonsoft.Json\nLizenz\nhttps://opensource.org/licenses/MIT", screen);
        Assert.Contains("[Android] öffnet https://github.com/JamesNK/Newtonsoft.Json", screen);
    }

    [Fact]
    public async Task UpdateCheck_ShowsTheUpdatePageOnlyForANewerStoreVersion_AndOpensTheStore()
    {
        // The store version starts low enough that the first visit to settings shows no update
        // page.
        lock (registered.Store.Lock) registered.Store.StoreVersion = "1.0";
        string screen;
        try
        {
            // The action raises the store version while the imprint page is open, and going back
            // to settings then shows the update page.
            screen = await Run("menu", $"tap {Labels.Settings}", "wait App-Version", $"tap {Labels.Imprint}", "wait Anbieterkennzeichnung",
                (Action)(() => { lock (registered.Store.Lock) registered.Store.StoreVersion = "1.0.1"; }),
                "back", "wait [UpdatePage]", $"tap {Labels.UpdateApp}", "wait öffnet");
        }
        finally
        {
            // The other tests' settings page finds no newer version.
            lock (registered.Store.Lock) registered.Store.StoreVersion = null;
        }

        // No update page may appear before the imprint page opened.
        Assert.DoesNotContain("[UpdatePage]", screen[..screen.IndexOf("[ImpressumPage]", StringComparison.Ordinal)]);
        Assert.Contains("[Android] öffnet https://play.google.com/store/apps/details?id=de.elvoro.app", screen);
    }

    [Theory]
    [InlineData("3.01", "3.0.2", true)] // the store's old "3.01" reads 3.0.1, not 3.1
    [InlineData("1.2", "1.2.0.0", false)] // short versions are filled with zeros
    [InlineData("1.9.0", "1.10.0", true)] // parts compare as numbers
    public void ShouldUpdate_ComparesTheVersionsAsTheStoresWriteThem(string installed, string store, bool expected)
        => Assert.Equal(expected, UpdateService.ShouldUpdate(installed, store));

    [Fact]
    public async Task RemoteControls_ListTheInstalledAppsInTheirOrder_AndLaunchTheChosenOne()
    {
        // The installed apps are passed to the process as one comma-separated setting.
        var screen = await Run(new Dictionary<string, string> { ["ELVORO_INSTALLED_APPS"] = "com.sonova.phonak.dsapp,com.beltone.hearmax" },
            "menu", $"tap {Labels.MyRemotes}", "wait myPhonak", "tap myPhonak", "wait startet");

        // The screen lists the second app given first, so the app applies its own order and not
        // the setting's.
        Assert.Contains("Beltone HearMax\nGN Hearing\n[remotes.png]\nmyPhonak\nSonova AG", screen);
        Assert.Contains("[Android] startet com.sonova.phonak.dsapp", screen);
    }

    [Fact]
    public async Task PagesWithoutAMenuEntry_OpenByTheirRoute_AndShowTheirViewModels()
    {
        // These pages are opened by route, and refresh loads the data that the following wait
        // looks for.
        var screen = await Run("go RatgeberPage", "wait [RatgeberPage]", "go BonusKartePage", "wait [BonusKartePage]",
            "go FilialsuchePage", "wait [FilialsuchePage]", "refresh", "wait Beispielhausen", "go HoertrainingPage", "wait [HoertrainingPage]", "refresh", "wait Hörverstehen");

        Assert.Contains("=== Ratgeber [RatgeberPage] ===", screen);
        Assert.Contains($"=== {Labels.Bonuscard} [BonusKartePage] ===", screen);
        Assert.Contains("Evnotix Hörgeräte\n  RaumOWL\n  10002\n  Beispielhausen", screen);
        Assert.Contains("Hörverstehen\n  Das Gehör verstehen", screen);
    }

    private static int HourCode()
    {
        // The code is computed in German time, as month + day + hour: in month 3 on day 5 at hour
        // 14 it is 3 + 5 + 14 = 22.
        var now = TimeHelper.ConvertToGermanTimeZone(DateTime.Now);
        return now.Month + now.Day + now.Hour;
    }

    /// <summary>
    /// The application's resources, as the shell's wrapper sees them.
    /// </summary>
    private sealed class ApplicationResources : Dictionary<string, object>, ElvoRo.Interfaces.IResourcesWrapper
    {
        /// <summary>
        /// The indexer throws for a key that was never set, so a tab colour the shell left unset
        /// makes Tabs fail.
        /// </summary>
        public object? GetApplicationProperty(string key) => this[key];

        public void SetApplicationProperty(string key, object? value) => this[key] = value!;

        /// <summary>
        /// Shell properties have no part in these checks, and a call to them throws.
        /// </summary>
        public object? GetShellProperty(string key) => throw new NotSupportedException();

        public void SetShellProperty(string key, object? value) => throw new NotSupportedException();

        public Color[] Tabs() => [.. new[] { "HomeTabMenuBackgroundColor", "MeineTermineTabMenuBackgroundColor", "PostfachTabMenuBackgroundColor" }.Select(x => (Color)this[x])];
    }

    /// <summary>
    /// This runs with no extra settings.
    /// </summary>
    private Task<string> Run(params object[] commands) => Run(new Dictionary<string, string>(), commands);

    /// <summary>
    /// Every run unlocks with the fixture's PIN and waits for the home page; the settings are extra
    /// named values given to the process.
    /// </summary>
    private Task<string> Run(Dictionary<string, string> settings, params object[] commands)
        => AppProcess.RunAsync(_phone, registered.BackendUrl, settings, [.. PinCommands(RegisteredPhone.Pin), "wait [HomePage]", .. commands]);
}
