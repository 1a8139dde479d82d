using Newtonsoft.Json.Linq;
using ElvoRo.Resources;
using static ElvoRo.Tests.RegistrationTests;

namespace ElvoRo.Tests;

/// <summary>
/// The phone's data kept in step with the shop, from the program's start on a registered phone:
/// what the shop changes shows after a refresh, features gate what the phone keeps, a deactivated
/// customer makes the app read-only.
/// </summary>
public class SyncTests(RegisteredPhone registered) : IClassFixture<RegisteredPhone>, IDisposable
{
    private readonly string _phone = registered.CopyOfPhone();

    public void Dispose() => Directory.Delete(_phone, true);

    [Fact]
    public async Task AShopsNewAppointment_ShowsAfterARefresh_AndGoesAfterThePushOfItsDeletion()
    {
        var id = Guid.NewGuid();
        // A logging cache left empty, as a crash while writing it leaves it, must not stop the sync.
        File.WriteAllText(Path.Combine(_phone, "Documents", "LoggingCache.txt"), "");
        var screen = await Run([.. OpenAppointments(), "wait Meine Termine",
            // The shop's server also forgets the phone's session, as a restart does: the refresh logs in again.
            () => Change(shop => { registered.Store.Sessions.Clear(); shop.Create("Appointments", Appointment(id)); }), "refresh", "wait Neuer Termin"]);
        Assert.Contains("Neuer Termin", screen);
        Assert.DoesNotContain("Nicht erschienen", screen);

        var after = await Run([.. OpenAppointments(), "wait Neuer Termin",
            () => Change(shop => registered.Store.Delete("Appointments", id)), "push Sie haben einen neuen Termin.", $"wait {Labels.NoUpcomingAppointment}"]);
        Assert.True(!after[after.LastIndexOf("===", StringComparison.Ordinal)..].Contains("Neuer Termin"), after);
        Assert.NotNull((string)registered.Device()["NotificationToken"]);
    }

    [Fact]
    public async Task AFeatureTheShopTurnsOff_LeavesTheMenu_AndComesBackWhenTurnedOn()
    {
        var glasses = (int)TalviRex.Contracts.Next.Dtos.SubDtos.AvailableFeatureV2ApiDTO.Brillen;
        lock (registered.Store.Lock) registered.Store.AvailableFeatures.Remove(glasses);
        try
        {
            var menu = await Run([.. PinCommands(RegisteredPhone.Pin), "wait [HomePage]", "menu", "wait Hallo"]);
            Assert.DoesNotContain("[Meine Brillen]", menu);
        }
        finally
        {
            lock (registered.Store.Lock) registered.Store.AvailableFeatures.Add(glasses);
        }
        var again = await Run([.. PinCommands(RegisteredPhone.Pin), "wait [HomePage]", "menu", "wait Hallo"]);
        Assert.Contains("[Meine Brillen]", again);
    }

    [Fact]
    public async Task ADeactivatedCustomer_MakesTheAppReadOnly()
    {
        registered.Store.Accounts[registered.CustomerId].Deactivated = true;
        try
        {
            var screen = await Run([.. PinCommands(RegisteredPhone.Pin), $"wait {Labels.DeletedAccountTitle}", "answer OK",
                "menu", $"tap {Labels.Settings}", "wait App-Version", $"tap {Labels.Settings}", $"wait {Labels.SavePIN}"]);
            Assert.Contains(Labels.DeletedAccountTitle, screen);
            Assert.DoesNotContain("[Bearbeiten]", screen[screen.LastIndexOf("===", StringComparison.Ordinal)..]);
        }
        finally
        {
            registered.Store.Accounts[registered.CustomerId].Deactivated = false;
        }
    }

    private JObject Appointment(Guid id) => JObject.FromObject(new
    {
        Id = id, CustomerId = registered.CustomerId, Title = "Neuer Termin",
        Start = DateTime.UtcNow.AddDays(5), End = DateTime.UtcNow.AddDays(5).AddHours(1),
    });

    private void Change(Action<TalviRexServer.ShopApi> change)
    {
        lock (registered.Store.Lock) change(registered.Shop);
    }

    private static object[] OpenAppointments() => [.. PinCommands(RegisteredPhone.Pin), "wait [HomePage]", "menu", "tap Meine Termine"];

    /// <summary>
    /// Runs the app with the commands; an action among them is done (on the shop's side) when the
    /// app has reached it.
    /// </summary>
    private Task<string> Run(params object[] steps) => AppProcess.RunAsync(_phone, registered.BackendUrl, steps);
}
