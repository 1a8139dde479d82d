// Replacement for the shop's backend: the web host (loopback only) and the seed file; beside it a
// stand-in for the app store's page of the app (the app's update check, ELVORO_STORE_URL).
using Newtonsoft.Json.Linq;

namespace TalviRexServer;

public static class ShopServer
{
    /// <summary>
    /// Builds the server for the store; every path under api/v1 and api/v2 goes to ShopApi.
    /// </summary>
    public static WebApplication Create(string[] args, ShopStore store, params string[] seedFiles)
    {
        var builder = WebApplication.CreateBuilder(args);
        builder.Logging.AddFilter("Microsoft.AspNetCore", LogLevel.Warning);
        builder.WebHost.ConfigureKestrel(options => options.Limits.MaxRequestBodySize = 50 * 1024 * 1024);
        var app = builder.Build();
        var api = new ShopApi(store);
        foreach (var seedFile in seedFiles)
        {
            Seed(api, store, JObject.Parse(File.ReadAllText(seedFile)));
        }
        app.Map("/api/{version:regex(^v[12]$)}/{**path}", api.HandleAsync);
        // The store page carries the version as the Play store's page does: [["x.y.z"]].
        app.MapGet("/store/apps/details", () => store.StoreVersion is { } version
            ? Results.Content($"<html><body><script>AF_initDataCallback({{data:[[[\"{version}\"]]]}});</script></body></html>", "text/html")
            : Results.NotFound());
        app.Lifetime.ApplicationStarted.Register(() =>
        {
            var urls = string.Join(", ", app.Urls);
            if (app.Urls.Any(x => !new Uri(x).IsLoopback))
            {
                app.Logger.LogError("Nur Loopback-Adressen sind erlaubt: {urls}", urls);
                app.Lifetime.StopApplication();
            }
        });
        return app;
    }

    /// <summary>
    /// The seed file holds "EnterpriseCustomizing", "AvailableFeatures", "MigrationState", one
    /// list per kind (customers with "RegistrationToken", "Pin" and "Deactivated"), "Files"
    /// (id to base64) and "Migrations" (branches migrated from V1, see ShopApi.Migrate). A further
    /// seed adds to the one before; what it does not hold stays.
    /// </summary>
    public static void Seed(ShopApi api, ShopStore store, JObject seed)
    {
        lock (store.Lock)
        {
            store.EnterpriseCustomizing = (JObject?)seed["EnterpriseCustomizing"] ?? store.EnterpriseCustomizing;
            store.AvailableFeatures = seed["AvailableFeatures"]?.ToObject<List<TalviRex.Contracts.Next.Dtos.SubDtos.AvailableFeatureV2ApiDTO>>()?.Select(x => (int)x).ToList() ?? store.AvailableFeatures;
            store.MigrationState = seed.Value<int?>("MigrationState") ?? store.MigrationState;
            foreach (var (id, base64) in (JObject?)seed["Files"] ?? [])
            {
                store.Files[Guid.Parse(id)] = Convert.FromBase64String((string)base64!);
            }
            foreach (var kind in ShopApi.ShopKinds.Keys.Concat(ShopApi.CustomerKinds.Keys))
            {
                foreach (var item in seed[kind]?.Children<JObject>() ?? [])
                {
                    CustomerAccount? account = null;
                    if (kind == "Customers")
                    {
                        account = new CustomerAccount
                        {
                            CustomerId = (Guid)item["Id"]!,
                            RegistrationToken = (string)item["RegistrationToken"]!,
                            Pin = (string)item["Pin"]!,
                            Deactivated = item.Value<bool>("Deactivated"),
                        };
                        item.Remove("RegistrationToken");
                        item.Remove("Pin");
                        item.Remove("Deactivated");
                    }
                    api.Create(kind, item, account);
                }
            }
            foreach (var migration in seed["Migrations"]?.Children<JObject>() ?? [])
            {
                api.Migrate(migration);
            }
            foreach (var account in store.Accounts.Values)
            {
                var customer = store.Kind("Customers")[account.CustomerId].Data;
                var credentials = api.Credentials(account.CustomerId);
                Console.WriteLine($"Kunde {customer["FirstName"]} {customer["LastName"]}: QR-Code {credentials.QrCodeBase64} PIN {credentials.QrCodePin}");
            }
        }
    }
}
