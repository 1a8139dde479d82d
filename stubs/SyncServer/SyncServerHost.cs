// Replacement for the V1 sync server: the web host (loopback only), its endpoints and the seed
// file.
using System.Text.Json.Nodes;
using SyncServer.Contracts.Dtos;

namespace SyncServerStandIn;

public static class SyncServerHost
{
    public static WebApplication Create(string[] args, SyncStore store, string? seedFile = null)
    {
        var builder = WebApplication.CreateBuilder(args);
        builder.Logging.AddFilter("Microsoft.AspNetCore", LogLevel.Warning);
        var app = builder.Build();
        if (seedFile != null)
        {
            Seed(store, JsonNode.Parse(File.ReadAllText(seedFile))!);
        }
        Map(app, store);
        app.Lifetime.ApplicationStarted.Register(() =>
        {
            if (app.Urls.Any(x => !new Uri(x).IsLoopback))
            {
                app.Logger.LogError("Nur Loopback-Adressen sind erlaubt: {urls}", string.Join(", ", app.Urls));
                app.Lifetime.StopApplication();
            }
        });
        return app;
    }

    private static void Map(WebApplication app, SyncStore store)
    {
        IResult Locked(Func<IResult> answer)
        {
            lock (store.Lock) return answer();
        }
        // The session's user, or null when the request has no open session.
        Guid? SessionUser(HttpContext context)
        {
            var header = context.Request.Headers.Authorization.ToString();
            return header.StartsWith("Bearer ", StringComparison.Ordinal) && store.Sessions.TryGetValue(header[7..], out var user) ? user : null;
        }
        IResult ForUser(HttpContext context, Func<Guid, IResult> answer) => Locked(() => SessionUser(context) is { } user ? answer(user) : Results.Text("Nicht angemeldet.", statusCode: 401));
        IResult Gone(SyncUser user) => Results.Text($"Benutzer {user.Name} ist deaktiviert!", statusCode: 410);
        SyncUser? ByToken(string? token) => store.Users.Values.FirstOrDefault(x => x.RegistrationToken == token);

        app.MapGet("/ping", () => Results.Ok());

        app.MapPost("/rights/keycontainers/get", (TokenRequest request) => Locked(() =>
            store.KeyContainers.TryGetValue(request.RegistrationToken, out var container) ? Results.Json(container) : Results.NotFound("Kein Schlüssel für diesen Code.")));
        app.MapPost("/rights/keycontainers", (SaveKeyContainerRequest request) => Locked(() =>
        {
            store.KeyContainers[request.RegistrationToken] = request.KeyContainer;
            return Results.Json(true);
        }));
        app.MapPost("/rights/devices", (RegisterDeviceRequest request) => Locked(() =>
        {
            if (ByToken(request.RegistrationToken) is not { } user) return Results.NotFound("Unbekanntes Registrierungstoken.");
            if (user.Deactivated) return Gone(user);
            store.Devices[request.DeviceId] = new Device { Id = request.DeviceId, UserId = user.Id, Name = request.Name, Info = request.Info };
            return Results.Json(user.Id);
        }));
        app.MapPost("/rights/login", (LoginRequest request) => Locked(() =>
        {
            if (!store.Users.TryGetValue(request.UserId, out var user) || user.RegistrationToken != request.RegistrationToken)
            {
                return Results.Text("Anmeldung abgelehnt.", statusCode: 401);
            }
            if (user.Deactivated) return Gone(user);
            var session = Guid.NewGuid().ToString("N");
            store.Sessions[session] = user.Id;
            return Results.Json(session);
        }));
        app.MapPost("/rights/publickeys/stream", (HttpContext context, KeysRequest request) => ForUser(context, user => Keys(request.StreamId, user)));
        app.MapPost("/rights/publickeys/model", (HttpContext context, KeysRequest request) => ForUser(context, user => Keys(request.ModelId, user)));
        IResult Keys(Guid id, Guid user)
        {
            var readers = store.ReadersOf(id);
            return readers.Contains(user) ? Results.Json(readers.Select(x => store.Users[x].PublicKey).ToList()) : Results.Text("Keine Rolle.", statusCode: 403);
        }
        app.MapPost("/rights/users", (RegisterUserRequest request) => Locked(() =>
            Results.Json(store.AddUser(request.UserId, string.Empty, Guid.NewGuid().ToString("N"), request.PublicKey).RegistrationToken)));
        app.MapPost("/rights/users/licence", () => Results.Text("Lizenz abgelehnt: dieser Server vergibt keine Lizenzen.", statusCode: 403));
        app.MapPost("/rights/users/deactivate", (TokenRequest request) => Locked(() =>
        {
            if (ByToken(request.RegistrationToken) is not { } user) return Results.Json(false);
            user.Deactivated = true;
            return Results.Json(true);
        }));
        app.MapGet("/rights/users/{userId:guid}/registered", (Guid userId) => Locked(() => Results.Json(store.Devices.Values.Any(x => x.UserId == userId))));
        app.MapGet("/rights/users/{userId:guid}/devices", (Guid userId) => Locked(() => Results.Json(store.Devices.Values.Where(x => x.UserId == userId).ToList())));
        app.MapDelete("/rights/devices/{deviceId:guid}", (Guid deviceId) => Locked(() => Results.Json(store.Devices.Remove(deviceId))));
        app.MapPost("/rights/streams", (HttpContext context, CreateStreamRequest request) => ForUser(context, user => Results.Json(store.Readers.TryAdd(request.StreamId, [user]))));
        app.MapPost("/rights/models", (HttpContext context, CreateModelRequest request) => ForUser(context, user =>
            Results.Json(store.ReadersOf(request.StreamId).Contains(user) && store.ModelStreams.TryAdd(request.ModelId, request.StreamId))));
        app.MapPost("/rights/streams/roles", (HttpContext context, AddStreamRoleRequest request) => ForUser(context, user => AddRole(request.StreamId, request.UserId, user)));
        app.MapPost("/rights/models/roles", (HttpContext context, AddModelRoleRequest request) => ForUser(context, user => AddRole(request.ModelId, request.UserId, user)));
        IResult AddRole(Guid id, Guid reader, Guid user)
        {
            var readers = store.ReadersOf(id);
            if (!readers.Contains(user)) return Results.Text("Keine Rolle.", statusCode: 403);
            store.Readers[id] = [.. readers, reader];
            return Results.Json(true);
        }

        app.MapPost("/models/updates", (HttpContext context, GetModelsRequest request) => ForUser(context, user => Results.Json(new GetModelsResponse
        {
            Events = [.. store.Events.Where(x => store.ReadersOf(x.ModelId).Contains(user) && x.ServerIndex > request.LastServerIndexes.GetValueOrDefault(x.ModelId))],
        })));
        app.MapPost("/models", (HttpContext context, UpdateModelsRequest request) => ForUser(context, user =>
        {
            // A model the server does not know yet joins the event's stream.
            if (request.Events.Any(x => x.UserId != user || !(store.ModelStreams.ContainsKey(x.ModelId) ? store.ReadersOf(x.ModelId) : store.ReadersOf(x.StreamId)).Contains(user)))
            {
                return Results.Text("Keine Rolle.", statusCode: 403);
            }
            return Results.Json(new UpdateModelsResponse { ServerIndexes = request.Events.ToDictionary(x => x.Id, store.Append) });
        }));
        app.MapGet("/items/{type}/{id:guid}", (string type, Guid id) => Locked(() =>
            store.Items.TryGetValue((type, id), out var item) ? Results.Text(item.ToJsonString(), "application/json") : Results.NotFound()));
    }

    /// <summary>
    /// The seed file holds "Items" (type name to a list of items, each with its "Id") and
    /// "Customers" (each with "Name", "RegistrationToken", "Pin" and "Models": model type name to
    /// the model, each with its "Id"; the customer's id is its CustomerEntity's).
    /// </summary>
    public static void Seed(SyncStore store, JsonNode seed)
    {
        lock (store.Lock)
        {
            foreach (var (type, items) in seed["Items"]?.AsObject() ?? [])
            {
                foreach (var item in items!.AsArray())
                {
                    store.Items[(type, (Guid)item!["Id"]!)] = item.DeepClone();
                }
            }
            foreach (var customer in seed["Customers"]?.AsArray() ?? [])
            {
                var models = customer!["Models"]!.AsObject();
                var customerId = (Guid)models["CustomerEntity"]!["Id"]!;
                var qrCode = store.AddCustomer(customerId, (string)customer["Name"]!, (string)customer["RegistrationToken"]!, (string)customer["Pin"]!);
                foreach (var (type, model) in models)
                {
                    store.Push(customerId, (Guid)model!["Id"]!, type, model.ToJsonString());
                }
                Console.WriteLine($"Kunde {customer["Name"]} (V1): QR-Code {qrCode} PIN {customer["Pin"]}");
            }
        }
    }

    private sealed record TokenRequest(string RegistrationToken);

    private sealed record LoginRequest(Guid UserId, string RegistrationToken);

    private sealed record KeysRequest(Guid UserId, Guid StreamId, Guid ModelId);
}
