// Replacement for the shop's backend (not available here): starts the API on loopback, loads
// the optional seed file and prints what a shop hands each seeded customer; --store-version sets
// the version the store stand-in answers.
using TalviRexServer;

var seedIndex = Array.IndexOf(args, "--seed");
var seedFile = seedIndex >= 0 && seedIndex + 1 < args.Length ? args[seedIndex + 1] : null;
var storeIndex = Array.IndexOf(args, "--store-version");
var store = new ShopStore { StoreVersion = storeIndex >= 0 && storeIndex + 1 < args.Length ? args[storeIndex + 1] : null };
var app = ShopServer.Create([.. args.Where((_, i) => i != seedIndex && i != seedIndex + 1 && i != storeIndex && i != storeIndex + 1)], store, seedFile);
app.Run();
