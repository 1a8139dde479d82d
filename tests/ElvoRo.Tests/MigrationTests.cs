/*
 * One fixture starts the sync server with the V1 sample shop. It registers a phone through a
 * temporary shop server and keeps that phone folder for the class. Each test copies the folder and
 * runs the app against its own shop server with the sample shop, with the sync URL pointing at the
 * fixture's server. A migration is started as a branch would start one, over HTTP with a branch
 * session. The tests then check the screens, the V2 database files on the phone and the shop's
 * store.
 */
using System.Net.Http.Json;
using System.Text.Json.Nodes;
using ElvoRo.Resources;
using Microsoft.AspNetCore.Builder;
using Newtonsoft.Json.Linq;
using SyncServerStandIn;
using TalviRex.Contracts.Next.Dtos;
using TalviRexServer;
using static ElvoRo.Tests.RegistrationTests;

namespace ElvoRo.Tests;

/// <summary>
/// The sync server with the sample shop as V1 models, and a phone registered there with the V1
/// code (PIN 1234).
/// </summary>
public sealed class RegisteredV1Phone : IAsyncLifetime
{
    /// <summary>
    /// The folder five levels above the build output is used as the repository root, where the
    /// sample data files are.
    /// </summary>
    public static readonly string Repository = new DirectoryInfo(AppContext.BaseDirectory).Parent!.Parent!.Parent!.Parent!.Parent!.FullName;

    public readonly string Phone = Directory.CreateTempSubdirectory("elvoro-phone").FullName;

    public SyncStore Store { get; } = new();

    public WebApplication SyncServer { get; private set; }

    public async Task InitializeAsync()
    {
        // Port 0 lets the server choose a free port, and its address is read back from Urls.
        SyncServer = SyncServerHost.Create(["--urls", "http://127.0.0.1:0"], Store, Path.Combine(Repository, "stubs", "SyncServer", "SampleShopV1.json"));
        await SyncServer.StartAsync();
        // This shop server exists only for registration and is disposed when the method ends.
        await using var shop = ShopServer.Create(["--urls", "http://127.0.0.1:0"], new ShopStore());
        await shop.StartAsync();
        var screen = await AppProcess.RunAsync(Phone, shop.Urls.Single() + "/", new Dictionary<string, string> { ["ELVORO_SYNC_URL"] = SyncServer.Urls.Single() + "/" },
            [.. RegisterCommands("ipnqrcodebXVzdGVya3VuZGUtdjEtMDAwMQ==", "1234"), "wait [HomePage]"]);
        // Registration must reach the home page before any test copies the phone.
        Assert.Contains("[HomePage]", screen);
    }

    public async Task DisposeAsync()
    {
        await SyncServer.DisposeAsync();
        Directory.Delete(Phone, true);
    }
}

/// <summary>
/// A V1 phone moves to the V2 backend once the shop has migrated its branch, from the program's
/// start against both replacement servers.
/// </summary>
public sealed class MigrationTests(RegisteredV1Phone registered) : IClassFixture<RegisteredV1Phone>, IAsyncLifetime
{
    private static readonly Guid _customerId = Guid.Parse("c0570000-0000-4000-8000-000000000001");
    private static readonly Guid _branchId = Guid.Parse("b1a7c0de-0000-4000-8000-000000000001");

    /// <summary>
    /// Each test copies the registered V1 phone, so a migration in one test leaves the fixture's
    /// phone on V1.
    /// </summary>
    private readonly string _phone = RegisteredPhone.Copy(registered.Phone);
    private readonly ShopStore _shopStore = new();
    private WebApplication _shop;

    public async Task InitializeAsync()
    {
        // Each test gets a new shop server with its own store, so migration state does not carry
        // over between tests.
        _shop = ShopServer.Create(["--urls", "http://127.0.0.1:0"], _shopStore, Path.Combine(RegisteredV1Phone.Repository, "stubs", "TalviRexServer", "SampleShop.json"));
        await _shop.StartAsync();
    }

    public async Task DisposeAsync()
    {
        await _shop.DisposeAsync();
        Directory.Delete(_phone, true);
    }

    [Fact]
    public async Task AMigratedBranch_TurnsTheV1PhoneIntoAV2Phone_WhichTheSamePinUnlocks()
    {
        // The token posted here is the phone's own, so the backend accepts the migration.
        await MigrateBranchAsync("musterkunde-v1-0001");

        // The refresh leads to the migration, and the run waits until the glasses entry appears in
        // the menu.
        var migrating = await Run("menu", $"tap {Labels.MyAppointments}", "wait [MeineTerminePage]", "refresh", "menu", $"wait {Labels.MyGlasses}");
        // A run with no extra steps shows what the app opens on its next start.
        var restarted = await Run();

        Assert.Contains($"[{Labels.MyGlasses}]", migrating);
        Assert.True(File.Exists(Path.Combine(_phone, "Documents", "ElvoRoV2.db")));
        // The migrated phone has registered a device for this customer in the shop's store.
        lock (_shopStore.Lock) Assert.Contains(_shopStore.Kind("Devices").Values, x => x.CustomerId == _customerId);
        // After the restart the app begins on the login page and, with the same PIN, reaches a
        // home page showing the glasses header.
        Assert.StartsWith("=== Registrierung [LoginPage] ===", restarted);
        Assert.Contains("[header_brillen.jpg]", restarted[restarted.IndexOf("[HomePage]", StringComparison.Ordinal)..]);
    }

    [Fact]
    public async Task ABranchNotMigrated_LeavesThePhoneOnV1()
    {
        var screen = await RefreshAfterAV1Change();

        Assert.Contains("Nachkontrolle V1", screen);
        Assert.False(File.Exists(Path.Combine(_phone, "Documents", "ElvoRoV2.db")));
    }

    [Fact]
    public async Task AMigrationTheBackendRefuses_ResetsThePhoneToV1WithItsData_AndALaterOneMigratesCleanly()
    {
        // The branch is migrated, but without this customer: the backend refuses the V1 token.
        await MigrateBranchAsync("ein-anderer-token");

        // This starts as a non-empty marker, so the check below fails if the action never ran.
        var v2Left = new[] { "?" };
        // Then the shop accepts the token: the next sync migrates.
        var screen = await RefreshAfterAV1Change(
            (Action)(() => v2Left = Directory.GetFiles(Path.Combine(_phone, "Documents"), "ElvoRoV2.db*")),
            (Action)(() => MigrateBranchAsync("musterkunde-v1-0001").GetAwaiter().GetResult()), "refresh", "menu", $"wait {Labels.MyGlasses}");

        // After the refused migration no V2 database file remains, including the side files the
        // wildcard matches.
        Assert.Empty(v2Left);
        Assert.Contains("Nachkontrolle V1", screen);
        Assert.Contains("Hörsystem-Kontrolle", screen);
        Assert.DoesNotContain(Labels.ErrorDatabaseInitialization, screen);
        Assert.Contains($"[{Labels.MyGlasses}]", screen);
        lock (_shopStore.Lock) Assert.Equal(4, _shopStore.BranchMigrationStates[_branchId]);
    }

    /// <summary>
    /// The shop changes the V1 appointments while the phone shows them; a refresh (with whatever
    /// migration check it does first) ends with the V1 sync showing the change.
    /// </summary>
    private Task<string> RefreshAfterAV1Change(params object[] then)
    {
        // The pushed list holds the appointment already shown plus a new one, so the new title can
        // only appear if the V1 sync ran.
        var appointments = new JsonObject
        {
            ["Id"] = "11570000-0000-4000-8000-000000000001", ["CustomerId"] = _customerId.ToString(),
            ["EntityList"] = new JsonArray(
                new JsonObject { ["Id"] = "a0000000-0000-4000-8000-000000000001", ["CustomerId"] = _customerId.ToString(), ["BranchId"] = _branchId.ToString(), ["Title"] = "Hörsystem-Kontrolle", ["Start"] = DateTime.UtcNow.AddDays(10), ["End"] = DateTime.UtcNow.AddDays(10).AddHours(1) },
                new JsonObject { ["Id"] = Guid.NewGuid().ToString(), ["CustomerId"] = _customerId.ToString(), ["BranchId"] = _branchId.ToString(), ["Title"] = "Nachkontrolle V1", ["Start"] = DateTime.UtcNow.AddDays(12), ["End"] = DateTime.UtcNow.AddDays(12).AddHours(1) }),
        };
        // The push happens as an action while the appointments page is open, before the refresh.
        return Run(["menu", $"tap {Labels.MyAppointments}", "wait Hörsystem-Kontrolle",
            (Action)(() => { lock (registered.Store.Lock) registered.Store.Push(_customerId, Guid.Parse("11570000-0000-4000-8000-000000000001"), "AppointmentListEntity", appointments.ToJsonString()); }),
            "refresh", "wait Nachkontrolle V1", .. then]);
    }

    /// <summary>
    /// As the branch does: starts a migration and posts its data (the V1 customers and their tokens).
    /// </summary>
    private async Task MigrateBranchAsync(string v1Token)
    {
        // Each migration uses its own client, with a bearer token from a branch session that the
        // shop store opens.
        using var branch = new HttpClient { BaseAddress = new Uri(_shop.Urls.Single() + "/") };
        branch.DefaultRequestHeaders.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", _shopStore.OpenBranchSession());
        // The first post creates a migration and returns its id, and the second posts the branch
        // data to it.
        var migrationId = await (await branch.PostAsync("api/v1/Migrations", null)).Content.ReadFromJsonAsync<Guid>();
        // The data lists this customer with the given V1 token; only the token the phone
        // registered with lets its migration succeed.
        var data = new JObject { ["BranchId"] = _branchId, ["Customers"] = new JArray(new JObject { ["CustomerId"] = _customerId, ["RegistrationToken"] = v1Token }) };
        // The branch data travels as UTF-8 JSON bytes inside the DTO.
        var request = Newtonsoft.Json.JsonConvert.SerializeObject(new MigrationDataV1ApiDTO { Data = System.Text.Encoding.UTF8.GetBytes(data.ToString()) });
        (await branch.PostAsync($"api/v1/Migrations/StartMigration/{migrationId}", new StringContent(request, System.Text.Encoding.UTF8, "application/json"))).EnsureSuccessStatusCode();
    }

    /// <summary>
    /// Every run unlocks with PIN 1234 and points the app at this test's shop server and the
    /// fixture's sync server.
    /// </summary>
    private Task<string> Run(params object[] steps)
        => AppProcess.RunAsync(_phone, _shop.Urls.Single() + "/", new Dictionary<string, string> { ["ELVORO_SYNC_URL"] = registered.SyncServer.Urls.Single() + "/" },
            [.. PinCommands("1234"), "wait [HomePage]", .. steps]);
}
