/*
 * Starts the shop's backend replacement in-process for each test and points the shared static
 * RestClientBase.BaseUrl at it. The tests then drive it through the branch and customer REST
 * clients. Branch clients get a session straight from the store. Customer clients register a
 * device with a registration token and log in before they sync. The store is shared with the
 * server, so tests can read and change server state directly. The collection attribute groups the
 * tests that set the static BaseUrl, so xUnit does not run them in parallel.
 */
using System.Net;
using System.Reflection;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using ElvoRo.Services;
using TalviRex.Contracts.Next.Dtos;
using TalviRex.Contracts.Next.Dtos.SubDtos;
using TalviRex.Contracts.Next.Request;
using TalviRex.Contracts.Next.REST;
using TalviRex.Contracts.Next.REST.V2;
using TalviRex.Helpers.Services;
using TalviRexServer;

namespace ElvoRo.Tests;

/// <summary>
/// The shop's backend replacement (stubs/TalviRexServer) on a loopback port, driven through the
/// 004 clients as the shop's program and the app call it.
/// </summary>
[Collection("RestClientBase.BaseUrl")]
public class ShopServerTests : IAsyncLifetime
{
    private readonly ShopStore _store = new();
    /// <summary>
    /// A real factory from a service container with AddHttpClient, the same kind the clients
    /// receive in the app.
    /// </summary>
    private readonly IHttpClientFactory _factory = new ServiceCollection().AddHttpClient().BuildServiceProvider().GetRequiredService<IHttpClientFactory>();
    private WebApplication _server;

    public async Task InitializeAsync()
    {
        // Port 0 lets the operating system pick a free port, and the actual URL is read from Urls
        // after StartAsync.
        _server = ShopServer.Create(["--urls", "http://127.0.0.1:0"], _store);
        await _server.StartAsync();
        // The trailing slash lets the clients append their relative routes directly.
        RestClientBase.BaseUrl = _server.Urls.Single() + "/";
    }

    public async Task DisposeAsync() => await _server.DisposeAsync();

    [Fact]
    public async Task BranchChanges_ReachTheCustomersSync_OnceEach_AndDeletionsAsIds()
    {
        var branch = BranchSession();
        var customerId = Guid.NewGuid();
        var appointmentId = Guid.NewGuid();
        var messageId = Guid.NewGuid();
        await branch.PostCustomerAsync(new CustomerCreateV2ApiDTO { Id = customerId, FirstName = "Maria", LastName = "Muster" });
        await branch.PostAppointmentAsync(new AppointmentCreateV2ApiDTO { Id = appointmentId, CustomerId = customerId, Title = "Kontrolle", Start = DateTime.UtcNow.AddDays(3) });
        await branch.PostMessageAsync(new MessageCreateV1ApiDTO { Id = messageId, CustomerId = customerId, RecipientType = RecipientTypeV1ApiDTO.Customer, Subject = "Hallo" });

        // The customer scans the QR code and types the PIN the shop hands over.
        var credentials = await branch.GetCustomerCredentials(customerId);
        // The QR code arrives as base64 and is turned into UTF-8 text. The registration token is
        // then recovered from that text together with the PIN.
        var token = new QrCodeService(new SimpleEncryptionV2Service())
            .GetRegistrationTokenFromUtf8QrCode(RegistrationServiceV2.ConvertBase64ToUtf8(credentials.QrCodeBase64), credentials.QrCodePin);
        var customer = new CustomerRestClientV2(null, _factory);
        var deviceId = Guid.NewGuid();
        // The server answers the device registration with the id of the customer the token belongs
        // to.
        Assert.Equal(customerId, await customer.PostDeviceAsync(new DeviceCreateV1ApiDTO { Id = deviceId, RegistrationToken = token }));
        await customer.LoginCustomerAsync(customerId, deviceId, token);

        // DateTime.MinValue asks for everything, so the first sync carries the customer and every
        // change.
        var first = await Sync(customer, deviceId, DateTime.MinValue);
        Assert.Equal("Maria", first.Customer.FirstName);
        Assert.Equal(appointmentId, Assert.Single(first.AppointmentChanges.ChangedData).Id);
        Assert.Equal(messageId, Assert.Single(first.MessageChanges.ChangedData).Id);
        Assert.Equal(DateTimeKind.Utc, first.LastSyncFromServer.Kind);

        // Passing back the server's own LastSyncFromServer returns only later changes, so nothing
        // is delivered twice.
        var second = await Sync(customer, deviceId, first.LastSyncFromServer);
        Assert.Empty(second.AppointmentChanges.ChangedData);
        Assert.Empty(second.MessageChanges.ChangedData);
        Assert.Empty(second.OrderChanges.DeletedIds);

        await branch.DeleteAppointmentAsync(appointmentId);
        // A deleted appointment comes back only as its id in DeletedIds.
        var third = await Sync(customer, deviceId, second.LastSyncFromServer);
        Assert.Equal(appointmentId, Assert.Single(third.AppointmentChanges.DeletedIds));

        // Another customer's login on the same client replaces the session.
        var otherId = Guid.NewGuid();
        await branch.PostCustomerAsync(new CustomerCreateV2ApiDTO { Id = otherId, FirstName = "Max", LastName = "Muster" });
        // The token is taken from the store here, which skips the QR code step.
        var otherToken = _store.Accounts[otherId].RegistrationToken;
        var otherDevice = Guid.NewGuid();
        await customer.PostDeviceAsync(new DeviceCreateV1ApiDTO { Id = otherDevice, RegistrationToken = otherToken });
        await customer.LoginCustomerAsync(otherId, otherDevice, otherToken);
        // Getting "Max" back shows that the client now uses the second customer's session.
        Assert.Equal("Max", (await Sync(customer, otherDevice, DateTime.MinValue)).Customer.FirstName);
    }

    [Fact]
    public async Task LicenceCalls_AreRefused_EvenInABranchSession()
    {
        // The licence login is rejected with 401 before any session exists.
        var login = await Assert.ThrowsAsync<RestException>(() => new BranchRestClientV2(null, _factory).LoginBranchAsync("key", "licence"));
        Assert.Equal(HttpStatusCode.Unauthorized, login.StatusCode);

        // Even with a valid branch session, registering a licence is forbidden (403).
        var register = await Assert.ThrowsAsync<RestException>(() => BranchSession().RegisterLicenceAsync(new RegistrationRequest { LicenceId = "licence" }));
        Assert.Equal(HttpStatusCode.Forbidden, register.StatusCode);
    }

    [Fact]
    public async Task DeviceRegistration_RefusesUnknownTokens_AndDeactivatedCustomers()
    {
        var customer = new CustomerRestClientV2(null, _factory);
        // An unknown token is rejected with 401.
        var unknown = await Assert.ThrowsAsync<RestException>(() => customer.PostDeviceAsync(new DeviceCreateV1ApiDTO { Id = Guid.NewGuid(), RegistrationToken = "unbekannt" }));
        Assert.Equal(HttpStatusCode.Unauthorized, unknown.StatusCode);

        var customerId = Guid.NewGuid();
        await BranchSession().PostCustomerAsync(new CustomerCreateV2ApiDTO { Id = customerId, FirstName = "Max", LastName = "Muster" });
        // The flag is set directly in the shared store, and the server then answers with 410 and a
        // message naming the customer.
        _store.Accounts[customerId].Deactivated = true;
        var gone = await Assert.ThrowsAsync<RestException>(() => customer.PostDeviceAsync(new DeviceCreateV1ApiDTO { Id = Guid.NewGuid(), RegistrationToken = _store.Accounts[customerId].RegistrationToken }));
        Assert.Equal(HttpStatusCode.Gone, gone.StatusCode);
        Assert.Equal("Gone: Benutzer Max Muster ist deaktiviert!", gone.Message);
    }

    /// <summary>
    /// A branch client with a session the server opened in-process (no licence login).
    /// </summary>
    private BranchRestClientV2 BranchSession()
    {
        var client = new BranchRestClientV2(null, _factory);
        // Reflection writes the session from the store into RestClientBase's private _bearerToken,
        // so the client counts as logged in without a licence login.
        typeof(RestClientBase).GetField("_bearerToken", BindingFlags.Instance | BindingFlags.NonPublic)!.SetValue(client, _store.OpenBranchSession());
        return client;
    }

    private static Task<SynchronizeCustomerDeviceResponseV2ApiDTO> Sync(CustomerRestClientV2 customer, Guid deviceId, DateTime since)
        => customer.SynchronizeCustomerDeviceV2Async(new SynchronizeCustomerDeviceRequestV3ApiDTO
        {
            DeviceId = deviceId,
            DeviceLastSyncFromServer = DateTime.SpecifyKind(since, DateTimeKind.Utc),
        });
}
