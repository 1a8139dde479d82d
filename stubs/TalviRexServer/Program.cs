// Replacement for the shop's backend (not available here): starts the API on loopback, loads
// the optional seed files (each --seed adds to the one before) and prints what a shop hands each
// seeded customer; --store-version sets the version the store stand-in answers.
using TalviRexServer;

int[] seedIndexes = [.. args.Select((x, i) => x == "--seed" ? i : -1).Where(x => x >= 0 && x + 1 < args.Length)];
var storeIndex = Array.IndexOf(args, "--store-version");
var store = new ShopStore { StoreVersion = storeIndex >= 0 && storeIndex + 1 < args.Length ? args[storeIndex + 1] : null };
int[] options = [.. seedIndexes.Append(storeIndex).Where(x => x >= 0).SelectMany(x => new[] { x, x + 1 })];
var app = ShopServer.Create([.. args.Where((_, i) => !options.Contains(i))], store, [.. seedIndexes.Select(x => args[x + 1])]);
app.Run();
