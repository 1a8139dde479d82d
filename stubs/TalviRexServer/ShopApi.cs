// Replacement for the shop's backend: every path, verb and body the 004 clients (v1 and v2,
// customer and branch) use, answered from the ShopStore. Errors go out as ErrorResponse JSON.
using System.Net;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using TalviRex.Contracts.Next.Dtos;
using TalviRex.Contracts.Next.Dtos.SubDtos;
using TalviRex.Contracts.Next.Response;
using TalviRex.Helpers.Services;

namespace TalviRexServer;

public sealed class ApiException(HttpStatusCode statusCode, string message) : Exception(message)
{
    public HttpStatusCode StatusCode { get; } = statusCode;
}

public sealed class ShopApi(ShopStore store)
{
    /// <summary>
    /// Kinds kept per customer, with the name of their list in a Refresh body and in the sync answer.
    /// </summary>
    public static readonly Dictionary<string, (string RefreshList, string Changes)> CustomerKinds = new()
    {
        ["Appointments"] = ("Appointments", "AppointmentChanges"),
        ["Audiograms"] = ("Audiograms", "AudiogramChanges"),
        ["ContactLenses"] = ("ContactLenses", "ContactLensChanges"),
        ["Glasses"] = ("GlassesList", "GlassesChanges"),
        ["HearingSystems"] = ("HearingSystems", "HearingSystemChanges"),
        ["Orders"] = ("Orders", "OrderChanges"),
        ["Services"] = ("Services", "ServiceplanChanges"),
        ["Documents"] = ("Documents", "DocumentMetadataChanges"),
        ["Messages"] = ("Messages", "MessageChanges"),
    };

    /// <summary>
    /// Kinds of the whole shop; a customer sync answers every change of them.
    /// </summary>
    public static readonly Dictionary<string, string?> ShopKinds = new()
    {
        ["Branches"] = "BranchChanges",
        ["Doctors"] = "DoctorChanges",
        ["Customers"] = null,
        ["Newsletters"] = null,
    };

    private readonly ShopStore _store = store;
    private readonly QrCodeService _qrCodeService = new(new SimpleEncryptionV2Service());

    public async Task HandleAsync(HttpContext context)
    {
        var segments = ((string?)context.Request.RouteValues["path"] ?? "").Split('/', StringSplitOptions.RemoveEmptyEntries);
        object? result;
        try
        {
            var body = await ReadBodyAsync(context.Request);
            lock (_store.Lock)
            {
                result = Dispatch(context, segments, body);
            }
        }
        catch (ApiException e)
        {
            await WriteErrorAsync(context, e.StatusCode, e.Message);
            return;
        }
        catch (Exception e) when (e is JsonException or FormatException or InvalidCastException)
        {
            await WriteErrorAsync(context, HttpStatusCode.BadRequest, "Ungültige Anfrage: " + e.Message);
            return;
        }

        switch (result)
        {
            case null:
                break;
            case string text:
                context.Response.ContentType = "text/plain; charset=utf-8";
                await context.Response.WriteAsync(text);
                break;
            case byte[] file:
                context.Response.ContentType = "application/octet-stream";
                await context.Response.Body.WriteAsync(file);
                break;
            default:
                context.Response.ContentType = "application/json; charset=utf-8";
                await context.Response.WriteAsync(JsonConvert.SerializeObject(result));
                break;
        }
    }

    private static async Task WriteErrorAsync(HttpContext context, HttpStatusCode statusCode, string message)
    {
        context.Response.StatusCode = (int)statusCode;
        context.Response.ContentType = "application/json; charset=utf-8";
        await context.Response.WriteAsync(JsonConvert.SerializeObject(new ErrorResponse { StatusCode = statusCode, Message = message }));
    }

    /// <summary>
    /// JSON bodies are parsed; a multipart upload becomes { "file": bytes, "fileName", "fileDate" }.
    /// </summary>
    private static async Task<JToken?> ReadBodyAsync(HttpRequest request)
    {
        if (request.ContentType?.StartsWith("multipart/form-data", StringComparison.OrdinalIgnoreCase) == true)
        {
            var form = await request.ReadFormAsync();
            var file = form.Files["file"] ?? throw new ApiException(HttpStatusCode.BadRequest, "Keine Datei.");
            using var stream = new MemoryStream();
            await file.CopyToAsync(stream);
            return new JObject { ["file"] = stream.ToArray(), ["fileName"] = file.FileName, ["fileDate"] = form["fileDate"].ToString() };
        }
        using var reader = new StreamReader(request.Body, Encoding.UTF8);
        var text = await reader.ReadToEndAsync();
        return string.IsNullOrWhiteSpace(text) ? null : JToken.Parse(text, new JsonLoadSettings());
    }

    private object? Dispatch(HttpContext context, string[] path, JToken? body)
    {
        var method = context.Request.Method;
        var query = context.Request.Query;
        var first = path.ElementAtOrDefault(0) ?? "";
        var second = path.ElementAtOrDefault(1);

        // Calls without a session.
        switch (method, first, second)
        {
            case ("POST", "Ping", null):
                return null;
            case ("POST", "Authentication", "LoginCustomer"):
                return LoginCustomer((JObject)body!);
            case ("POST", "Authentication", "LoginBranch"):
                throw new ApiException(HttpStatusCode.Unauthorized, "Anmeldung abgelehnt: keine gültige Lizenz.");
            case ("POST", "Devices", null):
                return PostDevice((JObject)body!);
            // A V1 phone asks before it syncs with the V1 server; it has no session here.
            case ("POST", "Migrations", "GetState"):
                return (Guid?)body?["BranchId"] is { } branchId ? _store.BranchMigrationStates.GetValueOrDefault(branchId) : _store.MigrationState;
        }

        var (customerId, deviceId) = Authenticate(context.Request);
        if (customerId is { } id && _store.Accounts.TryGetValue(id, out var account) && account.Deactivated)
        {
            Account(account.RegistrationToken);
        }

        // Calls a customer's device makes (a branch may make the downloads too).
        switch (method, first, second)
        {
            case ("POST", "Devices", "SynchronizeCustomerDevice" or "SynchronizeCustomerDeviceV2") when customerId != null:
                return Synchronize(customerId.Value, deviceId!.Value, (JObject)body!, second == "SynchronizeCustomerDeviceV2");
            case ("PUT", "Messages", "UpdateCustomerMetadatas") when customerId != null:
                UpdateCustomerMetadatas(customerId.Value, deviceId, (JArray?)body);
                return null;
            case ("PUT", "Devices", "PauseNotification") when customerId != null:
                OwnDevice(customerId.Value, (Guid)body!["DeviceId"]!).Data["PauseNotificationTill"] = body["PauseNotificationTill"];
                return null;
            case ("PUT", "Devices", "ActivateNotification") when customerId != null:
                OwnDevice(customerId.Value, Guid.Parse(path[2])).Data["PauseNotificationTill"] = null;
                return null;
            case ("GET", "Documents", "File"):
                if (customerId != null) Found("Documents", Guid.Parse(path[2]), customerId);
                return File(Guid.Parse(path[2]));
            case ("GET", "Newsletters", _) when path.ElementAtOrDefault(2) == "Attachmentfile":
                return File(Guid.Parse(path[3]));
        }

        if (customerId != null)
        {
            throw new ApiException(HttpStatusCode.Forbidden, "Nur für eine Filiale.");
        }

        return first switch
        {
            "Registration" => throw new ApiException(HttpStatusCode.Forbidden, "Lizenz abgelehnt: dieser Server vergibt keine Lizenzen."),
            "Settings" => Settings(method, second, body),
            "Migrations" => Migration(method, path, body),
            "Devices" => Devices(method, path),
            "Customers" when path.ElementAtOrDefault(2) == "Credentials" => Credentials(Guid.Parse(second!)),
            "Documents" when second == "File" => UploadFile(Guid.Parse(path[2]), (JObject)body!),
            "Newsletters" when path.Length > 2 => Newsletter(method, Guid.Parse(second!), path[2..], body),
            "Messages" when method == "GET" && second is null => Messages(query),
            "Messages" when method == "PUT" && query.ContainsKey("isRead") => MarkMessage(Guid.Parse(second!), bool.Parse(query["isRead"]!), bool.Parse(query["isDeleted"]!)),
            _ when CustomerKinds.ContainsKey(first) || ShopKinds.ContainsKey(first) => Records(method, first, second, query, body),
            _ => throw new ApiException(HttpStatusCode.NotFound, $"Unbekannter Pfad: {string.Join('/', path)}"),
        };
    }

    /// <summary>
    /// The session a bearer token opened (a customer's device, or a branch); anything else is refused.
    /// </summary>
    private Session Authenticate(HttpRequest request)
    {
        var header = request.Headers.Authorization.ToString();
        if (!header.StartsWith("Bearer ", StringComparison.Ordinal)
            || !_store.Sessions.TryGetValue(header["Bearer ".Length..], out var session))
        {
            throw new ApiException(HttpStatusCode.Unauthorized, "Nicht angemeldet.");
        }
        return session;
    }

    private CustomerAccount Account(string? registrationToken)
    {
        var account = _store.Accounts.Values.FirstOrDefault(x => x.RegistrationToken == registrationToken || (registrationToken != null && x.V1RegistrationToken == registrationToken))
            ?? throw new ApiException(HttpStatusCode.Unauthorized, "Unbekanntes Registrierungstoken.");
        var customer = Found("Customers", account.CustomerId, null);
        if (account.Deactivated)
        {
            throw new ApiException(HttpStatusCode.Gone, $"Gone: Benutzer {customer.Data["FirstName"]} {customer.Data["LastName"]} ist deaktiviert!");
        }
        return account;
    }

    private Guid PostDevice(JObject device)
    {
        var account = Account((string?)device["RegistrationToken"]);
        device.Remove("RegistrationToken");
        device["CustomerId"] = account.CustomerId;
        device["RegistrationAt"] = device["LastAccessAt"] = DateTime.UtcNow;
        _store.Put("Devices", (Guid)device["Id"]!, account.CustomerId, device);
        return account.CustomerId;
    }

    private string LoginCustomer(JObject login)
    {
        var account = Account((string?)login["Token"]);
        if (account.CustomerId != (Guid)login["CustomerId"]!)
        {
            throw new ApiException(HttpStatusCode.Unauthorized, "Token und Kunde passen nicht zusammen.");
        }
        OwnDevice(account.CustomerId, (Guid)login["DeviceId"]!);

        // Unsigned JWT: the app reads only its expiry; this server keeps the session itself.
        static string Part(object value) => Convert.ToBase64String(Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(value))).TrimEnd('=').Replace('+', '-').Replace('/', '_');
        var token = Part(new { alg = "none", typ = "JWT" }) + "." + Part(new
        {
            sub = account.CustomerId,
            jti = Guid.NewGuid(),
            exp = DateTimeOffset.UtcNow.AddHours(1).ToUnixTimeSeconds()
        }) + ".";
        _store.Sessions[token] = new Session(account.CustomerId, (Guid)login["DeviceId"]!);
        return token;
    }

    private Record OwnDevice(Guid customerId, Guid deviceId)
    {
        if (!_store.Kind("Devices").TryGetValue(deviceId, out var device) || device.Deleted || device.CustomerId != customerId)
        {
            throw new ApiException(HttpStatusCode.Unauthorized, "Gerät ist nicht registriert.");
        }
        return device;
    }

    private Record Found(string kind, Guid id, Guid? customerId)
    {
        if (!_store.Kind(kind).TryGetValue(id, out var record) || record.Deleted || (customerId != null && record.CustomerId != customerId))
        {
            throw new ApiException(HttpStatusCode.NotFound, $"{kind}/{id} nicht gefunden.");
        }
        return record;
    }

    private byte[] File(Guid fileId)
        => _store.Files.TryGetValue(fileId, out var file) ? file : throw new ApiException(HttpStatusCode.NotFound, $"Datei {fileId} nicht gefunden.");

    /// <summary>
    /// The older forms answer without documents, which their response has no place for.
    /// </summary>
    private JObject Synchronize(Guid customerId, Guid deviceId, JObject request, bool withDocuments)
    {
        var device = OwnDevice(customerId, deviceId);
        if (request["DeviceChanges"] is JObject deviceChanges)
        {
            _store.Put("Devices", device.Id, customerId, deviceChanges, byDevice: deviceId);
        }
        device.Data["LastAccessAt"] = DateTime.UtcNow;
        foreach (var message in request["CustomerMessageChanges"]?.Children<JObject>() ?? [])
        {
            message["CustomerId"] = customerId;
            message["CreatedAt"] = DateTime.UtcNow;
            _store.Put("Messages", (Guid)message["Id"]!, customerId, message, byDevice: deviceId);
        }
        UpdateCustomerMetadatas(customerId, deviceId, request["CustomerMetadataChanges"] as JArray);

        var since = request.Value<DateTime>("DeviceLastSyncFromServer").ToUniversalTime();
        var now = DateTime.UtcNow;
        var response = new JObject
        {
            ["LastSyncFromServer"] = now,
            ["Customer"] = Found("Customers", customerId, null).Data,
            ["EnterpriseCustomizing"] = _store.EnterpriseCustomizing,
            ["AvailableFeatures"] = JArray.FromObject(_store.AvailableFeatures.Where(x => withDocuments || Enum.IsDefined((AvailableFeatureV1ApiDTO)x))),
        };
        foreach (var (kind, names) in CustomerKinds.Where(x => withDocuments || x.Key != "Documents"))
        {
            response[names.Changes] = Changes(kind, since, x => x.CustomerId == customerId && x.ChangedByDevice != deviceId);
        }
        foreach (var (kind, changes) in ShopKinds.Where(x => x.Value != null))
        {
            response[changes!] = Changes(kind, since, _ => true);
        }
        return response;
    }

    private JObject Changes(string kind, DateTime since, Func<Record, bool> belongs)
    {
        var changed = _store.Kind(kind).Values.Where(x => x.ChangedAt > since && belongs(x)).ToList();
        return new JObject
        {
            ["ChangedData"] = new JArray(changed.Where(x => !x.Deleted).Select(x => x.Data)),
            ["DeletedIds"] = new JArray(changed.Where(x => x.Deleted).Select(x => x.Id)),
        };
    }

    private void UpdateCustomerMetadatas(Guid customerId, Guid? deviceId, JArray? metadatas)
    {
        foreach (var metadata in metadatas?.Children<JObject>() ?? [])
        {
            var message = Found("Messages", (Guid)metadata["MessageId"]!, customerId);
            var changes = new JObject
            {
                ["ReceivedFromCustomerAt"] = metadata["ReceivedFromCustomerAt"],
                ["ReadFromCustomerAt"] = metadata["ReadFromCustomerAt"],
                ["IsDeletedFromCustomer"] = metadata["IsDeletedFromCustomer"],
            };
            if (metadata.Value<bool>("IsDeletedFromCustomer") && message.Data["DeletedFromCustomerAt"]?.Type is null or JTokenType.Null)
            {
                changes["DeletedFromCustomerAt"] = DateTime.UtcNow;
            }
            _store.Put("Messages", message.Id, customerId, changes, byDevice: deviceId);
        }
    }

    private object? Records(string method, string kind, string? idText, IQueryCollection query, JToken? body)
    {
        Guid? id = idText is null or "Refresh" ? null : Guid.Parse(idText);
        switch (method)
        {
            case "GET" when id != null:
                return Found(kind, id.Value, null).Data;
            case "GET":
                Guid? customerId = query.ContainsKey("customerId") ? Guid.Parse(query["customerId"]!) : null;
                Guid? branchId = query.ContainsKey("branchId") ? Guid.Parse(query["branchId"]!) : null;
                return _store.Kind(kind).Values
                    .Where(x => !x.Deleted && (customerId == null || x.CustomerId == customerId)
                        && (branchId == null || (Guid?)x.Data["BranchId"] == branchId))
                    .Select(x => x.Data).ToList();
            case "POST" when idText == "Refresh":
                Refresh(kind, (JObject)body!);
                return null;
            case "POST":
                var created = (JObject)body!;
                var newId = (Guid?)created["Id"] is { } given && given != Guid.Empty ? given : Guid.NewGuid();
                created["Id"] = newId;
                Create(kind, created);
                return null;
            case "PUT" when id != null:
                Found(kind, id.Value, null);
                _store.Put(kind, id.Value, (Guid?)body!["CustomerId"], (JObject)body);
                return null;
            case "DELETE" when id != null:
                Found(kind, id.Value, null);
                _store.Delete(kind, id.Value);
                if (kind == "Customers")
                {
                    _store.Accounts.Remove(id.Value);
                }
                return null;
        }
        throw new ApiException(HttpStatusCode.MethodNotAllowed, $"{method} {kind} wird nicht unterstützt.");
    }

    /// <summary>
    /// A new record; a new customer gets a registration token and PIN, a message its send time.
    /// </summary>
    public Record Create(string kind, JObject data, CustomerAccount? account = null)
    {
        var id = (Guid)data["Id"]!;
        var customerId = kind == "Customers" ? id : (Guid?)data["CustomerId"];
        if (kind == "Customers")
        {
            _store.Accounts[id] = account ?? new CustomerAccount
            {
                CustomerId = id,
                RegistrationToken = Guid.NewGuid().ToString("N"),
                Pin = Random.Shared.Next(10000).ToString("D4"),
            };
        }
        else if (kind == "Messages")
        {
            data["CreatedAt"] ??= DateTime.UtcNow;
        }
        return _store.Put(kind, id, customerId, data);
    }

    /// <summary>
    /// The customer's records of the kind become exactly the list sent: listed ones are written,
    /// the others deleted.
    /// </summary>
    private void Refresh(string kind, JObject request)
    {
        var customerId = (Guid)request["CustomerId"]!;
        Found("Customers", customerId, null);
        var items = ((JArray?)request[CustomerKinds[kind].RefreshList] ?? []).Children<JObject>().ToList();
        var keep = items.Select(x => (Guid)x["Id"]!).ToHashSet();
        foreach (var stale in _store.Kind(kind).Values.Where(x => x.CustomerId == customerId && !x.Deleted && !keep.Contains(x.Id)).ToList())
        {
            _store.Delete(kind, stale.Id);
        }
        foreach (var item in items)
        {
            item["CustomerId"] = customerId;
            _store.Put(kind, (Guid)item["Id"]!, customerId, item);
        }
    }

    public CredentialsV1ApiDTO Credentials(Guid customerId)
    {
        Found("Customers", customerId, null);
        var account = _store.Accounts[customerId];
        var qrCode = Convert.ToBase64String(Encoding.UTF8.GetBytes(_qrCodeService.CreateUtf8QrCode(account.RegistrationToken, account.Pin)));
        return new CredentialsV1ApiDTO { QrCodeBase64 = qrCode, QrCodePin = account.Pin };
    }

    private object? Devices(string method, string[] path)
    {
        var devices = _store.Kind("Devices").Values.Where(x => !x.Deleted);
        switch (method, path.ElementAtOrDefault(1))
        {
            case ("GET", "DevicesOfCustomer"):
                return devices.Where(x => x.CustomerId == Guid.Parse(path[2])).Select(x => x.Data).ToList();
            case ("GET", { } date):
                var since = DateTime.Parse(date, null, System.Globalization.DateTimeStyles.RoundtripKind).ToUniversalTime();
                return devices.Where(x => x.ChangedAt > since).Select(x => x.Data).ToList();
            case ("DELETE", { } id):
                Found("Devices", Guid.Parse(id), null);
                _store.Delete("Devices", Guid.Parse(id));
                return null;
        }
        throw new ApiException(HttpStatusCode.MethodNotAllowed, $"{method} Devices wird nicht unterstützt.");
    }

    private object? UploadFile(Guid documentId, JObject upload)
    {
        Found("Documents", documentId, null);
        var file = (byte[])upload["file"]!;
        _store.Files[documentId] = file;
        _store.Put("Documents", documentId, null, FileFacts(file, (string)upload["fileName"]!, (string)upload["fileDate"]!));
        return null;
    }

    private static JObject FileFacts(byte[] file, string fileName, string fileDate) => new()
    {
        ["Name"] = Path.GetFileNameWithoutExtension(fileName),
        ["Extension"] = Path.GetExtension(fileName),
        ["Size"] = file.Length,
        ["Hash"] = Convert.ToHexString(System.Security.Cryptography.SHA256.HashData(file)),
        ["UploadAt"] = DateTime.UtcNow,
        ["FileDate"] = DateTime.Parse(fileDate, System.Globalization.CultureInfo.InvariantCulture),
    };

    private List<JObject> Messages(IQueryCollection query)
    {
        var recipient = Enum.Parse<RecipientTypeV1ApiDTO>(query["recipient"]!, ignoreCase: true);
        bool Is(string name, Func<string, bool> test) => !query.ContainsKey(name) || test(query[name]!);
        return _store.Kind("Messages").Values
            .Where(x => !x.Deleted && x.Data.Value<int>("RecipientType") == (int)recipient)
            .Where(x => Is("onlyUnread", v => !bool.Parse(v) || x.Data["ReadFromBranchAt"]?.Type is null or JTokenType.Null))
            .Where(x => Is("branchId", v => (Guid?)Found("Customers", x.CustomerId!.Value, null).Data["BranchId"] == Guid.Parse(v)))
            .Where(x => Is("customerId", v => x.CustomerId == Guid.Parse(v)))
            .Where(x => Is("lastChangeGreaterThan", v => x.ChangedAt > DateTime.Parse(v, null, System.Globalization.DateTimeStyles.RoundtripKind).ToUniversalTime()))
            .Where(x => Is("includeDeletedFromBranch", v => bool.Parse(v) || !x.Data.Value<bool>("IsDeletedFromBranch")))
            .Select(x => x.Data).ToList();
    }

    private object? MarkMessage(Guid messageId, bool isRead, bool isDeleted)
    {
        var message = Found("Messages", messageId, null);
        var changes = new JObject { ["IsDeletedFromBranch"] = isDeleted };
        changes["ReadFromBranchAt"] = isRead ? message.Data["ReadFromBranchAt"] is { Type: not JTokenType.Null } read ? read : DateTime.UtcNow : null;
        _store.Put("Messages", messageId, null, changes);
        return null;
    }

    private object? Settings(string method, string? name, JToken? body)
    {
        var customizing = _store.EnterpriseCustomizing;
        string[] fields = name switch
        {
            "AccentColors" => ["ButtonAndIconColorCode", "HeaderTitleBackgroundColorCode"],
            "CompanyLogo" => ["Image", "ImageType"],
            _ => throw new ApiException(HttpStatusCode.NotFound, $"Unbekannte Einstellung {name}."),
        };
        switch (method)
        {
            case "GET":
                return new JObject(fields.Select(x => new JProperty(x, customizing[x])));
            case "PUT" or "DELETE":
                foreach (var field in fields)
                {
                    customizing[field] = method == "PUT" ? body![field] : null;
                }
                // A changed customizing reaches every customer with the next sync.
                foreach (var customer in _store.Kind("Customers").Values)
                {
                    customer.ChangedAt = DateTime.UtcNow;
                }
                return null;
        }
        throw new ApiException(HttpStatusCode.MethodNotAllowed, $"{method} Settings wird nicht unterstützt.");
    }

    private object? Migration(string method, string[] path, JToken? body)
    {
        switch (method, path.ElementAtOrDefault(1))
        {
            case ("POST", null):
                _store.MigrationState = (int)MigrationStateV1ApiDTO.Started;
                return _store.MigrationId = Guid.NewGuid();
            case ("POST", "StartMigration") when Guid.Parse(path[2]) == _store.MigrationId && (body?["Data"] is { Type: JTokenType.String } data):
                Migrate(JObject.Parse(Encoding.UTF8.GetString(Convert.FromBase64String((string)data!))));
                _store.MigrationState = (int)MigrationStateV1ApiDTO.Finished;
                return null;
            case ("POST", "StartMigration"):
                _store.MigrationState = (int)MigrationStateV1ApiDTO.Aborted;
                throw new ApiException(HttpStatusCode.BadRequest, "Migration unbekannt oder ohne Daten.");
        }
        throw new ApiException(HttpStatusCode.MethodNotAllowed, $"{method} Migrations wird nicht unterstützt.");
    }

    /// <summary>
    /// A branch's migration from V1 ("Data" of the branch's StartMigration, also in the seed):
    /// { "BranchId", "Customers": [{ "CustomerId", "RegistrationToken" (at the V1 sync server) }] }.
    /// The customers' V1 tokens register and log in from now on, and the branch is Finished.
    /// </summary>
    public void Migrate(JObject migration)
    {
        foreach (var customer in migration["Customers"]?.Children<JObject>() ?? [])
        {
            _store.Accounts[(Guid)customer["CustomerId"]!].V1RegistrationToken = (string)customer["RegistrationToken"]!;
        }
        _store.BranchMigrationStates[(Guid)migration["BranchId"]!] = (int)MigrationStateV1ApiDTO.Finished;
    }

    private object? Newsletter(string method, Guid newsletterId, string[] path, JToken? body)
    {
        var newsletter = Found("Newsletters", newsletterId, null);
        var data = newsletter.Data;
        object? result = null;
        switch (method, path[0], path.ElementAtOrDefault(1))
        {
            case ("PUT", "sendNow", _):
                Send(newsletter);
                break;
            case ("PUT", "sendAt", _):
                data["ScheduledAt"] = body;
                Log(newsletter, $"Versand geplant für {body}");
                break;
            case ("PUT", "sendAtCancel", _):
                data["ScheduledAt"] = null;
                Log(newsletter, "Geplanter Versand abgebrochen");
                break;
            case ("GET", "Attachments", _):
                return data["Attachments"] ?? new JArray();
            case ("PUT", "Attachments", _):
                var attachments = (JArray?)body!["Documents"] ?? [];
                foreach (var attachment in attachments.Children<JObject>())
                {
                    var known = (data["Attachments"] as JArray)?.Children<JObject>().FirstOrDefault(x => (Guid)x["Id"]! == (Guid)attachment["Id"]!);
                    known?.Merge(attachment);
                }
                data["Attachments"] = new JArray(attachments.Children<JObject>().Select(x =>
                    (data["Attachments"] as JArray)?.Children<JObject>().FirstOrDefault(y => (Guid)y["Id"]! == (Guid)x["Id"]!) ?? x));
                data["HasAttachments"] = attachments.Count > 0;
                break;
            case ("POST", "Attachmentfile", { } attachmentIdText):
                var attachmentId = Guid.Parse(attachmentIdText);
                var entry = (data["Attachments"] as JArray)?.Children<JObject>().FirstOrDefault(x => (Guid)x["Id"]! == attachmentId)
                    ?? throw new ApiException(HttpStatusCode.NotFound, $"Anhang {attachmentId} nicht gefunden.");
                var upload = (JObject)body!;
                _store.Files[attachmentId] = (byte[])upload["file"]!;
                entry.Merge(FileFacts(_store.Files[attachmentId], (string)upload["fileName"]!, (string)upload["fileDate"]!));
                break;
            case ("GET", "Placeholders", _):
                return new JObject { ["Placeholders"] = data["Placeholders"] ?? new JObject() };
            case ("PUT", "Placeholders", _):
                data["Placeholders"] = new JObject(body!["CustomerPlaceholders"]!.Children<JObject>().Select(x => new JProperty(
                    (string)x["CustomerId"]!, new JObject(x["Placeholders"]!.Children<JObject>().Select(p => new JProperty((string)p["Key"]!, p["Value"]))))));
                result = $"{data["Placeholders"]!.Count()} Kunden mit Platzhaltern";
                break;
            case ("GET", "Receivers", null):
                return new JObject { ["ReceiverCustomerIds"] = data["ReceiverCustomerIds"] ?? new JArray() };
            case ("GET", "Receivers", "StateOfMessages"):
                return new JObject { ["StateOfMessages"] = new JArray(_store.Kind("Messages").Values
                    .Where(x => !x.Deleted && (Guid?)x.Data["NewsletterId"] == newsletterId)
                    .Select(x => new JObject
                    {
                        ["CustomerId"] = x.CustomerId,
                        ["ExternalCustomerNumber"] = Found("Customers", x.CustomerId!.Value, null).Data["ExternalCustomerNumber"],
                        ["CustomerName"] = $"{Found("Customers", x.CustomerId!.Value, null).Data["FirstName"]} {Found("Customers", x.CustomerId!.Value, null).Data["LastName"]}",
                        ["ReceivedFromCustomerAt"] = x.Data["ReceivedFromCustomerAt"],
                        ["ReadFromCustomerAt"] = x.Data["ReadFromCustomerAt"],
                        ["DeletedFromCustomerAt"] = x.Data["DeletedFromCustomerAt"],
                    })) };
            case ("PUT", "Receivers", _):
                var receivers = body!["CustomerIds"]!.Select(x => (Guid)x!).Where(x => _store.Accounts.ContainsKey(x)).ToList();
                data["ReceiverCustomerIds"] = JArray.FromObject(receivers);
                data["ReceiverNote"] = body["ReceiverNote"];
                data["ReceiverCount"] = receivers.Count;
                result = $"{receivers.Count} Empfänger";
                break;
            case ("GET", "Logs", _):
                return data["Logs"] ?? new JArray();
            default:
                throw new ApiException(HttpStatusCode.NotFound, $"Unbekannter Pfad: Newsletters/{newsletterId}/{string.Join('/', path)}");
        }
        newsletter.ChangedAt = DateTime.UtcNow;
        return result;
    }

    /// <summary>
    /// Every receiver gets the newsletter as a message, with its placeholders filled in.
    /// </summary>
    private void Send(Record newsletter)
    {
        var data = newsletter.Data;
        var receivers = data["ReceiverCustomerIds"]?.Select(x => (Guid)x!).ToList() ?? [];
        foreach (var customerId in receivers)
        {
            string Fill(string? text) => (data["Placeholders"]?[customerId.ToString()] as JObject)?.Properties()
                .Aggregate(text ?? "", (filled, p) => filled.Replace(p.Name, (string?)p.Value)) ?? text ?? "";
            var id = Guid.NewGuid();
            Create("Messages", new JObject
            {
                ["Id"] = id,
                ["NewsletterId"] = newsletter.Id,
                ["RecipientType"] = (int)RecipientTypeV1ApiDTO.Customer,
                ["CustomerId"] = customerId,
                ["Subject"] = Fill((string?)data["Subject"]),
                ["Content"] = Fill((string?)data["Content"]),
                ["Attachments"] = new JArray((data["Attachments"] as JArray ?? []).Children<JObject>()
                    .Select(x => new JObject { ["Id"] = x["Id"], ["Name"] = $"{x["Name"] ?? x["Description"]}{x["Extension"]}" })),
            });
        }
        data["SentAt"] = DateTime.UtcNow;
        data["ScheduledAt"] = null;
        Log(newsletter, $"An {receivers.Count} Empfänger versendet");
    }

    private static void Log(Record newsletter, string description)
    {
        var logs = newsletter.Data["Logs"] as JArray ?? [];
        logs.Add(new JObject
        {
            ["Id"] = Guid.NewGuid(),
            ["NewsletterId"] = newsletter.Id,
            ["CreatedAt"] = DateTime.UtcNow,
            ["LogType"] = (int)LogTypeV1ApiDTO.Info,
            ["Description"] = description,
        });
        newsletter.Data["Logs"] = logs;
    }
}
