/*
 * Class fixture for tests that need an already registered phone. InitializeAsync starts the shop
 * server on a free loopback port and seeds a branch, two doctors, a customer with an account and
 * PIN, and a past appointment. It then runs the app once through registration into its own phone
 * folder. Tests take copies of that folder through CopyOfPhone and reach the same store through
 * Store and Shop. DisposeAsync stops the server and deletes the folder.
 */
using Microsoft.AspNetCore.Builder;
using Newtonsoft.Json.Linq;
using TalviRexServer;
using static ElvoRo.Tests.RegistrationTests;

namespace ElvoRo.Tests;

/// <summary>
/// The shop's backend with one customer (her branch, doctors and a past appointment), and a phone
/// registered with her code and PIN.
/// </summary>
public sealed class RegisteredPhone : IAsyncLifetime
{
    public const string Pin = "2468";

    private readonly ShopStore _store = new();
    private readonly string _phone = Directory.CreateTempSubdirectory("elvoro-phone").FullName;
    private WebApplication _server;

    /// <summary>
    /// Only valid after InitializeAsync: port 0 is resolved to the bound port once the server has
    /// started, and the trailing slash is part of the base URL the app gets.
    /// </summary>
    public string BackendUrl => _server.Urls.Single() + "/";

    public ShopStore Store => _store;

    /// <summary>
    /// The shop's side: what a branch session would change, made in-process.
    /// </summary>
    public ShopApi Shop { get; private set; }

    public Guid CustomerId { get; private set; }

    public Guid BranchId { get; private set; }

    public async Task InitializeAsync()
    {
        // Port 0 lets the operating system pick a free port, so several fixtures and test classes
        // can run servers side by side.
        _server = ShopServer.Create(["--urls", "http://127.0.0.1:0"], _store);
        await _server.StartAsync();
        var shop = Shop = new ShopApi(_store);
        var customerId = CustomerId = Guid.NewGuid();
        // Every value of the feature enum is made available, so no menu entry is hidden by a
        // missing feature.
        _store.AvailableFeatures = [.. Enum.GetValues<TalviRex.Contracts.Next.Dtos.SubDtos.AvailableFeatureV2ApiDTO>().Cast<int>()];
        var branchId = BranchId = Guid.NewGuid();
        shop.Create("Branches", JObject.FromObject(new
        {
            Id = branchId, Name = "Filiale Lindenallee",
            Communication = new { Telephone = "+49 30 555", Email = "filiale@example.org", Url = "https://filiale.example.org" },
            Address = new { StreetAndNo = "Lindenallee 2", City = "Berlin", Zip = "10115" },
            OpeningHours = new[] { new { DayOfWeek = DayOfWeek.Monday, From = "09:00", To = "18:00" } },
            MakeAppointmentUrl = "https://termine.example.org/?filiale=7", AppointmentType = 1,
        }));
        Guid earDoctor = Guid.NewGuid(), eyeDoctor = Guid.NewGuid();
        shop.Create("Doctors", JObject.FromObject(new { Id = earDoctor, Name = "Dr. Ohr" }));
        shop.Create("Doctors", JObject.FromObject(new { Id = eyeDoctor, Name = "Dr. Auge" }));
        shop.Create("Customers", JObject.FromObject(new
        {
            Id = customerId, BranchId = branchId, FirstName = "Maria", LastName = "Muster", FirstVisit = new DateTime(2019, 3, 1, 0, 0, 0, DateTimeKind.Utc),
            Address = new { StreetAndNo = "Lindenweg 5", City = "Berlin", Zip = "10117", Country = "Deutschland" },
            Communication = new { TelephoneMobile = "0170 123", Email = "maria@example.org" },
            Doctors = new[] { new { DoctorType = 0, DoctorId = earDoctor }, new { DoctorType = 1, DoctorId = eyeDoctor } },
        }), new CustomerAccount
        {
            CustomerId = customerId, RegistrationToken = Guid.NewGuid().ToString("N"), Pin = Pin,
        });
        shop.Create("Appointments", JObject.FromObject(new
        {
            Id = Guid.NewGuid(), CustomerId = customerId, Title = "Sehtest", Start = DateTime.UtcNow.AddDays(-30), End = DateTime.UtcNow.AddDays(-30).AddHours(1),
        }));
        // Registers exactly as a user would, scanning the QR code that the shop produces for this
        // customer and typing the account's PIN.
        var screen = await AppProcess.RunAsync(_phone, BackendUrl, [.. RegisterCommands(shop.Credentials(customerId).QrCodeBase64, Pin), "wait [HomePage]"]);
        // Fails the fixture early if registration did not reach the home page, because every
        // dependent test assumes a registered phone.
        Assert.Contains("[HomePage]", screen);
    }

    public async Task DisposeAsync()
    {
        await _server.DisposeAsync();
        Directory.Delete(_phone, true);
    }

    public string CopyOfPhone() => Copy(_phone);

    /// <summary>
    /// A new phone folder holding what the phone holds.
    /// </summary>
    public static string Copy(string phone)
    {
        // Only files are enumerated, so an empty directory in the source is not recreated in the
        // copy.
        var copy = Directory.CreateTempSubdirectory("elvoro-phone").FullName;
        foreach (var file in Directory.GetFiles(phone, "*", SearchOption.AllDirectories))
        {
            var target = Path.Combine(copy, Path.GetRelativePath(phone, file));
            Directory.CreateDirectory(Path.GetDirectoryName(target)!);
            File.Copy(file, target);
        }
        return copy;
    }

    public JObject Device()
    {
        // Single throws unless exactly one device is stored, so the caller always gets the one
        // registered phone.
        lock (_store.Lock) return _store.Kind("Devices").Values.Single().Data;
    }
}
