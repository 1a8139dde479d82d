// Replacement for the shop's backend (not available here): starts the API on loopback, loads
// the optional seed file and prints what a shop hands each seeded customer.
using TalviRexServer;

var seedIndex = Array.IndexOf(args, "--seed");
var seedFile = seedIndex >= 0 && seedIndex + 1 < args.Length ? args[seedIndex + 1] : null;
var app = ShopServer.Create([.. args.Where((_, i) => i != seedIndex && i != seedIndex + 1)], new ShopStore(), seedFile);
app.Run();
