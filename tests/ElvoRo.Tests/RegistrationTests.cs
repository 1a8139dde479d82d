/*
 * Each test gets a new instance with an empty phone folder and its own shop server on a loopback
 * port. The store holds a customer with an appointment three days ahead but no branch, so
 * registration runs from the app's very first screen. Tests script registration through AppProcess
 * and assert on the screen text for success, a bad QR code, a wrong PIN, an unreachable server and
 * a deactivated account. RegisterCommands and PinCommands are static so that other test classes
 * can reuse the same scripts.
 */
using System.Net;
using System.Net.Sockets;
using Microsoft.AspNetCore.Builder;
using Newtonsoft.Json.Linq;
using ElvoRo.Resources;
using TalviRexServer;

namespace ElvoRo.Tests;

/// <summary>
/// Registering the phone with the shop's QR code and PIN, from the program's start on an empty
/// phone, against the shop's backend replacement on a loopback port.
/// </summary>
public class RegistrationTests : IAsyncLifetime
{
    private readonly string _phone = Directory.CreateTempSubdirectory("elvoro-phone").FullName;
    private readonly ShopStore _store = new();
    private WebApplication _server;
    private ShopApi _shop;
    private Guid _customerId;

    public async Task InitializeAsync()
    {
        _server = ShopServer.Create(["--urls", "http://127.0.0.1:0"], _store);
        await _server.StartAsync();
        _shop = new ShopApi(_store);
        _customerId = Guid.NewGuid();
        _shop.Create("Customers", JObject.FromObject(new { Id = _customerId, FirstName = "Maria", LastName = "Muster" }));
        _shop.Create("Appointments", JObject.FromObject(new
        {
            Id = Guid.NewGuid(), CustomerId = _customerId, Title = "Hörsystem-Kontrolle",
            Start = DateTime.UtcNow.AddDays(3), End = DateTime.UtcNow.AddDays(3).AddHours(1),
        }));
    }

    public async Task DisposeAsync()
    {
        await _server.DisposeAsync();
        Directory.Delete(_phone, true);
    }

    [Fact]
    public async Task ScanAndPin_RegisterThePhone_TheShellGreetsTheCustomer_AndARestartAsksForThePin()
    {
        // The QR code comes from the store's credentials for the customer, and the PIN used here
        // is the one those credentials report.
        var screen = await Register(_server.Urls.Single() + "/", Credentials().QrCodePin, "wait Übersicht", "menu", "wait Hallo");

        Assert.Contains("Hörsystem-Kontrolle", screen);
        Assert.Contains($"{Labels.Hello} Maria Muster", screen);

        // A second run on the same phone folder with no commands must stop at the login page,
        // which shows the registration was stored.
        var restart = await AppProcess.RunAsync(_phone, _server.Urls.Single() + "/");
        Assert.Contains("[LoginPage]", restart);
    }

    [Fact]
    public async Task UnknownCode_ShowsTheQrCodeError_AndScansAgain()
    {
        // "kein Code" is plain text, not a shop code; after the error alert is dismissed, EndsWith
        // checks that the last screen asks for a scan again.
        var screen = await AppProcess.RunAsync(_phone, _server.Urls.Single() + "/",
            "tap Registrieren", "tap Akzeptieren und fortfahren", "scan kein Code", $"wait {Labels.QrCodeError}", "answer OK");

        Assert.Contains(Labels.QrCodeError, screen);
        Assert.EndsWith(Labels.PleaseScanQRCode + "\n", screen);
    }

    [Fact]
    public async Task WrongPin_ShowsInvalidPin()
    {
        // Picks whichever of two PINs differs from the real one, so the PIN is wrong whatever
        // value the credentials hold.
        var pin = Credentials().QrCodePin == "0000" ? "1111" : "0000";
        var screen = await Register(_server.Urls.Single() + "/", pin, $"wait {Labels.InvalidPIN}");

        Assert.Contains(Labels.InvalidPIN, screen);
    }

    [Fact]
    public async Task ServerDown_ShowsServerUnavailable()
    {
        // The listener is started and stopped only to obtain a loopback port that nothing is
        // listening on afterwards.
        using var closed = new TcpListener(IPAddress.Loopback, 0);
        closed.Start();
        var port = ((IPEndPoint)closed.LocalEndpoint).Port;
        closed.Stop();

        var screen = await Register($"http://127.0.0.1:{port}/", Credentials().QrCodePin, $"wait {Labels.ServerUnavailable}");

        Assert.Contains(Labels.ServerUnavailable, screen);
    }

    [Fact]
    public async Task DeactivatedCustomer_ShowsTheDeletedAccountAlert()
    {
        // The account is deactivated before registering, so the server refuses this customer while
        // the QR code still resolves.
        _store.Accounts[_customerId].Deactivated = true;

        var screen = await Register(_server.Urls.Single() + "/", Credentials().QrCodePin, $"wait {Labels.DeletedAccountTitle}");

        Assert.Contains(Labels.DeletedAccountByRegistrationMessage, screen);
    }

    private TalviRex.Contracts.Next.Dtos.CredentialsV1ApiDTO Credentials()
    {
        // The store lock is held while credentials are read from the store.
        lock (_store.Lock) return _shop.Credentials(_customerId);
    }

    private Task<string> Register(string backendUrl, string pin, params string[] then)
        => AppProcess.RunAsync(_phone, backendUrl, [.. RegisterCommands(Credentials().QrCodeBase64, pin), .. then]);

    /// <summary>
    /// From the start: register, accept the privacy terms, scan the shop's code, type the PIN.
    /// </summary>
    public static string[] RegisterCommands(string qrCode, string pin)
        => ["tap Registrieren", "tap Akzeptieren und fortfahren", $"scan {qrCode}", .. PinCommands(pin)];

    /// <summary>
    /// Types the PIN on the keypad and confirms it.
    /// </summary>
    public static string[] PinCommands(string pin) => [.. pin.Select(digit => $"tap {digit}"), "tap Ok"];
}
