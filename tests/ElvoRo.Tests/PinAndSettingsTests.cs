using Microsoft.AspNetCore.Builder;
using Newtonsoft.Json.Linq;
using ElvoRo.Resources;
using TalviRexServer;
using static ElvoRo.Tests.RegistrationTests;

namespace ElvoRo.Tests;

/// <summary>
/// Unlocking, the saved PIN, pausing notifications and changing the PIN, from the program's
/// start on a phone registered once against the shop's backend replacement.
/// </summary>
public class PinAndSettingsTests(PinAndSettingsTests.RegisteredPhone registered) : IClassFixture<PinAndSettingsTests.RegisteredPhone>, IDisposable
{
    private const string Pin = "2468";
    private readonly string _phone = registered.CopyOfPhone();

    public void Dispose() => Directory.Delete(_phone, true);

    [Fact]
    public async Task WrongPin_IsRefused_RightPinWithSaveUnlocks_AndTheNextStartUnlocksByItself()
    {
        var screen = await Run([.. PinCommands("1357"), $"wait {Labels.InvalidPIN}", "answer OK", $"check {Labels.SavePIN}", .. PinCommands(Pin), "wait [HomePage]"]);
        Assert.Contains(Labels.InvalidPIN, screen);
        Assert.Contains("[HomePage]", screen);

        var restart = await Run("wait [HomePage]");
        Assert.DoesNotContain("[LoginPage]", restart);
        Assert.Contains("[HomePage]", restart);
    }

    [Fact]
    public async Task PausingNotifications_ReachesTheServer_AndResumingActivatesThemAgain()
    {
        var settings = OpenSettings();
        await Run([.. settings, "tap Bearbeiten", "wait Abbrechen", "answer Für 1 Woche pausieren", "wait Pausiert bis"]);
        Assert.NotEqual(JTokenType.Null, registered.Device()["PauseNotificationTill"]!.Type);

        var screen = await Run([.. settings, "tap Bearbeiten", "wait Abbrechen", "answer Benachrichtigungen aktivieren", $"wait {Labels.PushNotificationActive}"]);
        Assert.Contains(Labels.PushNotificationActive, screen);
        Assert.Equal(JTokenType.Null, registered.Device()["PauseNotificationTill"]!.Type);
    }

    [Fact]
    public async Task ChangingThePin_NeedsTheOldOne_ThenOnlyTheNewOneUnlocks()
    {
        var screen = await Run([.. OpenSettings(), $"tap {Labels.ChangePIN}", "wait [PinAendernPage]",
            "type Alte Pin = 1357", "type Neue Pin = 8642", "tap Bestätigen", $"wait {Labels.Wronginput}", "answer OK",
            $"type Alte Pin = {Pin}", "type Neue Pin = 8642", "tap Bestätigen", "wait [HomePage]"]);
        Assert.Contains(Labels.Wronginput, screen);

        var restart = await Run([.. PinCommands(Pin), $"wait {Labels.InvalidPIN}", "answer OK", .. PinCommands("8642"), "wait [HomePage]"]);
        Assert.Contains(Labels.InvalidPIN, restart);
        Assert.Contains("[HomePage]", restart);
    }

    private Task<string> Run(params string[] commands) => AppProcess.RunAsync(_phone, registered.BackendUrl, commands);

    private static string[] OpenSettings()
        => [.. PinCommands(Pin), "wait [HomePage]", "menu", $"tap {Labels.Settings}", "wait [SettingAndInfoPage]", $"tap {Labels.Settings}", $"wait {Labels.ChangePIN}"];

    /// <summary>
    /// The shop's backend with one customer, and a phone registered with her code and PIN.
    /// </summary>
    public sealed class RegisteredPhone : IAsyncLifetime
    {
        private readonly ShopStore _store = new();
        private readonly string _phone = Directory.CreateTempSubdirectory("elvoro-phone").FullName;
        private WebApplication _server;

        public string BackendUrl => _server.Urls.Single() + "/";

        public async Task InitializeAsync()
        {
            _server = ShopServer.Create(["--urls", "http://127.0.0.1:0"], _store);
            await _server.StartAsync();
            var shop = new ShopApi(_store);
            var customerId = Guid.NewGuid();
            shop.Create("Customers", JObject.FromObject(new { Id = customerId, FirstName = "Maria", LastName = "Muster" }), new CustomerAccount
            {
                CustomerId = customerId, RegistrationToken = Guid.NewGuid().ToString("N"), Pin = Pin,
            });
            var screen = await AppProcess.RunAsync(_phone, BackendUrl, [.. RegisterCommands(shop.Credentials(customerId).QrCodeBase64, Pin), "wait [HomePage]"]);
            Assert.Contains("[HomePage]", screen);
        }

        public async Task DisposeAsync()
        {
            await _server.DisposeAsync();
            Directory.Delete(_phone, true);
        }

        public string CopyOfPhone()
        {
            var copy = Directory.CreateTempSubdirectory("elvoro-phone").FullName;
            foreach (var file in Directory.GetFiles(_phone, "*", SearchOption.AllDirectories))
            {
                var target = Path.Combine(copy, Path.GetRelativePath(_phone, file));
                Directory.CreateDirectory(Path.GetDirectoryName(target)!);
                File.Copy(file, target);
            }
            return copy;
        }

        public JObject Device()
        {
            lock (_store.Lock) return _store.Kind("Devices").Values.Single().Data;
        }
    }
}
