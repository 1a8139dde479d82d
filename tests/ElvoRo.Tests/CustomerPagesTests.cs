/*
 * Each test runs the app as a separate process on a copy of a registered phone folder, enters the
 * PIN, waits for the home page and then runs its own commands. It asserts on the screen text the
 * run returns. Tests that need shop data add it to the shared store before the process starts. The
 * profile test also reads the store afterwards to see what the app sent.
 */
using ElvoRo.Resources;
using Newtonsoft.Json.Linq;
using static ElvoRo.Tests.RegistrationTests;

namespace ElvoRo.Tests;

/// <summary>
/// Overview, branch, doctors and profile, from the program's start on a registered phone.
/// </summary>
public class CustomerPagesTests(RegisteredPhone registered) : IClassFixture<RegisteredPhone>, IDisposable
{
    /// <summary>
    /// Each test instance works on its own copy of the fixture's phone folder, so data the app
    /// writes in one test does not reach another; Dispose deletes the copy.
    /// </summary>
    private readonly string _phone = registered.CopyOfPhone();

    public void Dispose() => Directory.Delete(_phone, true);

    [Fact]
    public async Task Overview_ShowsTheNextAppointmentWithTheBranch_AndOpensItAndTheBranch()
    {
        // The store is shared with the running backend, so writes to it happen under its lock.
        lock (registered.Store.Lock)
        {
            registered.Shop.Create("Appointments", JObject.FromObject(new
            {
                Id = Guid.NewGuid(), CustomerId = registered.CustomerId, registered.BranchId, Title = "Anpassung", Start = DateTime.UtcNow.AddDays(2), End = DateTime.UtcNow.AddDays(2).AddHours(1),
            }));
        }
        // The run opens the appointment from the overview and goes back, then opens the branch
        // through the contact entry.
        var screen = await Run("wait Anpassung", "tap Anpassung", "wait [MeinTerminPage]", "back", "wait [HomePage]", $"tap {Labels.Contact}", "wait [MeineFilialePage]");

        // The cut starts at the last home page printed before the appointment page opened, so the
        // checks look at the overview that listed the appointment, not a later one.
        var home = screen[screen.LastIndexOf("[HomePage]", screen.IndexOf("[MeinTerminPage]", StringComparison.Ordinal), StringComparison.Ordinal)..];
        Assert.Contains("Anpassung", home);
        Assert.Contains("Lindenallee 2, Berlin", home);
        Assert.Contains("[MeineFilialePage]", screen);
    }

    [Fact]
    public async Task Branch_ShowsItsDataAndHours_AndItsActionsReachThePhone()
    {
        var screen = await Run("menu", $"tap {Labels.Contact}", "wait Filiale Lindenallee", $"tap {Labels.OpenningHours}",
            "tap +49 30 555", "tap filiale.example.org", "tap filiale@example.org", "wait mailto");

        Assert.Contains("09:00 - 18:00", screen);
        Assert.Contains("[Android] öffnet das Telefon mit +49 30 555", screen);
        Assert.Contains("[Android] öffnet im Browser https://filiale.example.org", screen);
        Assert.Contains("[Android] öffnet mailto:filiale@example.org", screen);
    }

    [Fact]
    public async Task Doctors_TheMenuOpensTheDoctorOfEachType()
    {
        var screen = await Run("menu", $"tap {Labels.MyHNODoctor}", "wait Dr. Ohr", "menu", $"tap {Labels.MyEyeDoctor}", "wait Dr. Auge");

        Assert.Contains($"=== {Labels.MyHNODoctor} [MeinArztPage] ===", screen);
        Assert.Contains($"=== {Labels.MyEyeDoctor} [MeinArztPage] ===\n{Labels.MyEyeDoctor}\n{Labels.Contact}\nDr. Auge", screen);
    }

    [Fact]
    public async Task Profile_ShowsSinceWhenTheCustomerIsOne_AndReportingChangesNeedsTheRequiredFields_ThenReachesTheShop()
    {
        // The first Ort entry is empty, so the first submit must show the validation message; only
        // the second submit, with a value, reaches the shop.
        var screen = await Run("menu", $"tap {Labels.MyProfile}", "wait Lindenweg 5", $"tap {Labels.MyDetailsHaveChanged}", "wait [EditMeinProfilPage]",
            "type Ort = ", "tap Änderungen mitteilen", "type Ort = Potsdam", "tap Änderungen mitteilen", "wait [MeinProfilPage]", "refresh", "wait Lindenweg");

        Assert.Contains($"{Labels.CustomerSince}\n01. März 2019", screen);
        Assert.Contains("Bitte geben Sie einen Ort ein.", screen);
        lock (registered.Store.Lock)
        {
            // Assert.Single requires exactly one message from this customer with recipient type 1,
            // so the rejected empty submit sent nothing.
            var message = Assert.Single(registered.Store.Kind("Messages").Values, x => x.CustomerId == registered.CustomerId && x.Data.Value<int>("RecipientType") == 1);
            Assert.Contains("Potsdam", (string)message.Data["Content"]!);
        }
    }

    /// <summary>
    /// Every run first enters the PIN and waits for the home page, so the given commands start from
    /// the overview.
    /// </summary>
    private Task<string> Run(params string[] commands)
        => AppProcess.RunAsync(_phone, registered.BackendUrl, [.. PinCommands(RegisteredPhone.Pin), "wait [HomePage]", .. commands]);
}
