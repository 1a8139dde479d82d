// Replacement for the V1 sync server (not available here): starts it on loopback, loads the
// optional seed file and prints what a shop hands each seeded V1 customer.
using SyncServerStandIn;

var seedIndex = Array.IndexOf(args, "--seed");
var seedFile = seedIndex >= 0 && seedIndex + 1 < args.Length ? args[seedIndex + 1] : null;
var app = SyncServerHost.Create([.. args.Where((_, i) => seedIndex < 0 || (i != seedIndex && i != seedIndex + 1))], new SyncStore(), seedFile);
app.Run();
