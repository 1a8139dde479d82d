// Replacement for the shop's backend (not available here): starts the API on loopback, loads
// the optional seed file and prints what a shop hands each seeded customer; --store-version sets
// the version the store stand-in answers.
using TalviRexServer;

var seedIndex = Array.IndexOf(args, "--seed");
var seedFile = seedIndex >= 0 && seedIndex + 1 < args.Length ? args[seedIndex + 1] : null;
var storeIndex = Array.IndexOf(args, "--store-version");
var store = new ShopStore { StoreVersion = storeIndex >= 0 && storeIndex + 1 < args.Length ? args[storeIndex + 1] : null };
int[] options = [.. new[] { seedIndex, storeIndex }.Where(x => x >= 0).SelectMany(x => new[] { x, x + 1 })];
var app = ShopServer.Create([.. args.Where((_, i) => !options.Contains(i))], store, seedFile);
app.Run();
