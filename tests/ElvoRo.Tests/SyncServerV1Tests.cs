/*
 * Covers protocol V1 against a sync server host seeded from the sample shop JSON file, with an
 * empty shop server beside it. The encryption services are checked directly, and the
 * RightsRestClient and ModelRestClient calls go to the sync server through the static
 * RestClientBase.BaseUrl. The phone tests run the app with the shop server as its backend and
 * ELVORO_SYNC_URL naming the sync server. Both hosts start on free loopback ports in
 * InitializeAsync, and each test uses the class's own phone folder and store.
 */
using System.Security.Cryptography;
using System.Text.Json.Nodes;
using ElvoRo.Resources;
using Microsoft.AspNetCore.Builder;
using SyncServer.Contracts.Dtos;
using SyncServer.Contracts.Models;
using SyncServer.Contracts.Rest;
using SyncServer.Contracts.Services;
using SyncServerStandIn;
using TalviRexServer;
using static ElvoRo.Tests.RegistrationTests;

namespace ElvoRo.Tests;

/// <summary>
/// V1: the sync server's encryption and model updates through the SyncServer.Contracts clients,
/// and a phone registered with a V1 code against the sync server seeded with the sample shop, from
/// the program's start.
/// </summary>
public sealed class SyncServerV1Tests : IAsyncLifetime
{
    /// <summary>
    /// The code and _customerId are the V1 code and customer id the seeded sample shop is expected
    /// to know; the tests register with them and then unlock with PIN 1234.
    /// </summary>
    private const string QrCode = "ipnqrcodebXVzdGVya3VuZGUtdjEtMDAwMQ==";
    private static readonly Guid _customerId = Guid.Parse("c0570000-0000-4000-8000-000000000001");

    private readonly SyncStore _store = new();
    private readonly string _phone = Directory.CreateTempSubdirectory("elvoro-phone").FullName;
    private WebApplication _syncServer;
    private WebApplication _shopServer;

    public async Task InitializeAsync()
    {
        // The seed file is found under the repository root, so the sample data is the same on
        // every run.
        _syncServer = SyncServerHost.Create(["--urls", "http://127.0.0.1:0"], _store, Path.Combine(RegisteredV1Phone.Repository, "stubs", "SyncServer", "SampleShopV1.json"));
        _shopServer = ShopServer.Create(["--urls", "http://127.0.0.1:0"], new ShopStore());
        await _syncServer.StartAsync();
        await _shopServer.StartAsync();
        // The contract clients created in the tests take no URL, so this static decides where they
        // send requests.
        RestClientBase.BaseUrl = _syncServer.Urls.Single() + "/";
    }

    public async Task DisposeAsync()
    {
        await _syncServer.DisposeAsync();
        await _shopServer.DisposeAsync();
        Directory.Delete(_phone, true);
    }

    [Fact]
    public void Encryption_RoundTrips_AndAnotherKeyFails()
    {
        var rsa = new RsaEncryptionService();
        RsaKeys keys = rsa.GenerateRsaKeys(), other = rsa.GenerateRsaKeys();
        // Encrypting with one key pair's public key and decrypting with another pair's private key
        // must throw, not return garbage.
        Assert.Equal("Schlüssel", rsa.DecryptRsa(rsa.EncryptRsa("Schlüssel", keys.PublicKey), keys.PrivateKey));
        Assert.ThrowsAny<CryptographicException>(() => rsa.DecryptRsa(rsa.EncryptRsa("Schlüssel", keys.PublicKey), other.PrivateKey));

        var aes = new AesEncryptionService();
        var key = aes.GenerateKey();
        Assert.Equal("Änderung", aes.Decrypt(aes.Encrypt("Änderung", key), key));
        // A freshly generated AES key stands for any wrong key here.
        Assert.ThrowsAny<CryptographicException>(() => aes.Decrypt(aes.Encrypt("Änderung", key), aes.GenerateKey()));

        var simple = new SimpleEncryptionService();
        // The simple service is keyed by a string such as a PIN; a different string must fail to
        // decrypt.
        Assert.Equal("{\"PublicKey\":1}", simple.Decrypt(simple.Encrypt("{\"PublicKey\":1}", "1234"), "1234"));
        Assert.ThrowsAny<CryptographicException>(() => simple.Decrypt(simple.Encrypt("{\"PublicKey\":1}", "1234"), "4321"));
    }

    [Fact]
    public async Task AModelUpdatePushedByOneDevice_ReachesAnotherWithTheSameKeys_AndNoForeignUser()
    {
        // The customer's RSA keys are read from the store's key container for the registration
        // token, decrypted with PIN 1234.
        var keys = CustomerKeys();
        var foreignId = Guid.NewGuid();
        var foreignQrCode = "";
        // The foreign customer is added to the same store under the lock, and its returned code is
        // checked at the end.
        lock (_store.Lock) foreignQrCode = _store.AddCustomer(foreignId, "Fremd", "fremd-token", "5555");
        var rights = new RightsRestClient();
        var models = new ModelRestClient();
        var changes = new ChangeEncryption(new RsaEncryptionService(), new AesEncryptionService());
        var modelId = Guid.NewGuid();

        // The device is registered and then logged in with the registration token before any
        // stream calls.
        await rights.RegisterDeviceAsync(new RegisterDeviceRequest { RegistrationToken = "musterkunde-v1-0001", DeviceId = Guid.NewGuid() });
        await rights.LoginAsync(_customerId, "musterkunde-v1-0001");
        // The change is encrypted for the public keys the server lists for the customer's own
        // stream, so the customer's private key can read it back.
        var readers = await rights.GetPublicKeysForStreamAsync(_customerId, _customerId);
        var pushed = new UpdateEvent
        {
            Id = Guid.NewGuid(), StreamId = _customerId, UserId = _customerId, ModelId = modelId, ModelType = "CustomerMessageListEntity",
            Change = changes.Encrypt("{\"Subject\":\"Hallo\"}", readers),
        };
        // ServerIndexes maps each pushed event's Id to the index the server gave it.
        var index = (await models.UpdateModelsAsync(new UpdateModelsRequest { Events = [pushed] })).ServerIndexes[pushed.Id];

        await rights.LoginAsync(_customerId, "musterkunde-v1-0001");
        // Asking for updates after index − 1 for this model makes the pushed event the first one
        // returned; for example, index 7 sends 6.
        var received = Assert.Single((await models.GetUpdatesAsync(new GetModelsRequest { LastServerIndexes = { [modelId] = index - 1 } })).Events, x => x.ModelId == modelId);
        Assert.Equal("{\"Subject\":\"Hallo\"}", changes.Decrypt(received.Change, _customerId, keys.PrivateKey));

        await rights.LoginAsync(foreignId, "fremd-token");
        Assert.DoesNotContain((await models.GetUpdatesAsync(new GetModelsRequest())).Events, x => x.ModelId == modelId);
        // Decrypting the change for the foreign user's id throws KeyNotFoundException, so the
        // change cannot be read as that user even with the customer's private key.
        Assert.Throws<KeyNotFoundException>(() => changes.Decrypt(received.Change, foreignId, keys.PrivateKey));
        Assert.StartsWith("ipnqrcode", foreignQrCode);
    }

    [Fact]
    public async Task RegisteringWithAV1Code_AWrongPinIsRefused_ThenThePhoneShowsTheSeededCustomer()
    {
        // The wrong PIN is refused with an alert, and after OK the right PIN is typed on the same
        // screen without scanning again.
        var screen = await Run([.. RegisterCommands(QrCode, "9999"), $"wait {Labels.InvalidPIN}", "answer OK", .. PinCommands("1234"), "wait [HomePage]",
            "menu", $"tap {Labels.MyHNODoctor}", "wait Dr. Hals"]);

        Assert.Contains(Labels.InvalidPIN, screen);
        // The appointment line shows the seeded appointment together with its branch address.
        Assert.Contains("Hörsystem-Kontrolle\nHauptstraße 1, Berlin", screen);
        Assert.Contains($"=== {Labels.MyHNODoctor} [MeinArztPage] ===\n{Labels.MyHNODoctor}\n{Labels.Contact}\nDr. Hals (HNO)", screen);
    }

    [Fact]
    public async Task V1Pages_RefreshPullsTheShopsChange_AndSendingPushesTheCustomersMessages()
    {
        // The first run only registers; the second run therefore starts at the PIN screen.
        await Run([.. RegisterCommands(QrCode, "1234"), "wait [HomePage]"]);
        var appointments = new JsonObject
        {
            ["Id"] = "11570000-0000-4000-8000-000000000001", ["CustomerId"] = _customerId.ToString(),
            ["EntityList"] = new JsonArray(new JsonObject
            {
                ["Id"] = Guid.NewGuid().ToString(), ["CustomerId"] = _customerId.ToString(), ["BranchId"] = "b1a7c0de-0000-4000-8000-000000000001",
                ["Title"] = "Anpassung V1", ["Start"] = DateTime.UtcNow.AddDays(3), ["End"] = DateTime.UtcNow.AddDays(3).AddHours(1),
            }),
        };

        // The Action pushes a new appointment list from the shop side while the appointments page
        // is open, and refresh must pull it in. The same run then writes and sends a message from
        // the postbox.
        var screen = await Run([.. PinCommands("1234"), "wait [HomePage]", "menu", $"tap {Labels.MyAppointments}", "wait Hörsystem-Kontrolle",
            (Action)(() => { lock (_store.Lock) _store.Push(_customerId, Guid.Parse("11570000-0000-4000-8000-000000000001"), "AppointmentListEntity", appointments.ToJsonString()); }),
            "refresh", "wait Anpassung V1", "menu", $"tap {Labels.Postbox}", "wait [PostfachPage]", $"tap {Labels.WriteNewMessage}", "wait [PostfachSendMessagePage]",
            $"type {Labels.Regarding} = Frage V1", $"type {Labels.WriteMessage} = Wann ist offen?", "tap postbox_send.png", "wait erfolgreich gesendet"]);

        Assert.Contains("Anpassung V1", screen);
        lock (_store.Lock)
        {
            // The last customer message event in the store is read as the shop reads it, and the
            // typed text must appear in it.
            var sent = _store.Events.Where(x => x.ModelType == "CustomerMessageListEntity").Select(_store.ReadAsShop).Last();
            Assert.Contains("Wann ist offen?", sent);
        }
    }

    private RsaKeys CustomerKeys()
    {
        lock (_store.Lock)
        {
            return System.Text.Json.JsonSerializer.Deserialize<RsaKeys>(new SimpleEncryptionService().Decrypt(_store.KeyContainers["musterkunde-v1-0001"], "1234"))!;
        }
    }

    /// <summary>
    /// The app's backend is the shop server, while ELVORO_SYNC_URL, passed to the app process,
    /// names the sync server.
    /// </summary>
    private Task<string> Run(params object[] steps)
        => AppProcess.RunAsync(_phone, _shopServer.Urls.Single() + "/", new Dictionary<string, string> { ["ELVORO_SYNC_URL"] = _syncServer.Urls.Single() + "/" }, steps);
}
