/*
 * Each test starts from a copy of the fixture's registered phone folder and seeds the shop store
 * with records for the fixture's customer. It then runs the app through PIN unlock and a script of
 * UI commands, and asserts on the screen text that comes back. Because xUnit creates a new
 * instance for every test, each test has its own phone copy, which Dispose deletes afterwards. The
 * fixture's server, store and customer are shared by every test in the class.
 */
using ElvoRo.Resources;
using Newtonsoft.Json.Linq;
using SkiaSharp;
using static ElvoRo.Tests.RegistrationTests;

namespace ElvoRo.Tests;

/// <summary>
/// Hearing systems, glasses, contact lenses, audiograms, orders, service plan and documents, from the
/// program's start on a registered phone, with what the shop keeps on the customer.
/// </summary>
public class ProductPagesTests(RegisteredPhone registered) : IClassFixture<RegisteredPhone>, IDisposable
{
    /// <summary>
    /// Copied per instance, so state one test writes to the phone never reaches another test.
    /// </summary>
    private readonly string _phone = registered.CopyOfPhone();

    public void Dispose() => Directory.Delete(_phone, true);

    [Fact]
    public async Task HearingSystems_ShowTheNewestPerSide_AndOlderOnesByPurchaseDate()
    {
        // Side 0 shows under LINKS and side 1 under RECHTS, as the regular expression below
        // checks.
        Create("HearingSystems", new { Name = "Neu links", Side = 0, BoughtAt = new DateTime(2024, 5, 10, 12, 0, 0, DateTimeKind.Utc) });
        Create("HearingSystems", new { Name = "Neu rechts", Side = 1, BoughtAt = new DateTime(2024, 5, 10, 12, 0, 0, DateTimeKind.Utc) });
        Create("HearingSystems", new { Name = "Alt links", Side = 0, BoughtAt = new DateTime(2018, 3, 1, 12, 0, 0, DateTimeKind.Utc) });

        // Tapping the older entry's purchase date brings up its details, and the wait confirms
        // they appear.
        var screen = await Run("menu", $"tap {Labels.MyHearingSystems}", "wait Neu rechts", "tap 01.03.2018", "wait Alt links");

        // Cutting from the last page marker restricts the match to the page as it was shown last,
        // after the tap.
        var page = screen[screen.LastIndexOf("[MeineHoersystemePage]", StringComparison.Ordinal)..];
        Assert.Matches($"{Labels.CurrentSupply}\nLINKS\n.*\nNeu links\n(.*\n)*RECHTS\n.*\nNeu rechts\n(.*\n)*{Labels.OtherHearingAids}\n01.03.2018\nLINKS\n.*\nAlt links", page);
    }

    [Fact]
    public async Task Glasses_ShowTheirPrescriptionPerSide()
    {
        Create("Glasses", new { BoughtAt = new DateTime(2025, 2, 3, 12, 0, 0, DateTimeKind.Utc), GlassesDescription = "Lesebrille", RefRightSph = -1.25, RefLeftSph = -0.75, RefRightAxis = 90, RefLeftAxis = 85 });

        var screen = await Run("menu", $"tap {Labels.MyGlasses}", "wait Lesebrille");

        // The prescription values show with a comma decimal separator and the axes with a degree
        // sign, each side in its own row.
        Assert.Matches("Lesebrille\n(.*\n)*Sphäre \n-1,25\n-0,75\n(.*\n)*Achse \n90°\n85°", screen);
    }

    [Fact]
    public async Task ContactLenses_ShowEachSideWithItsLastReplacement()
    {
        Create("ContactLenses", new
        {
            BoughtAt = new DateTime(2026, 6, 1, 12, 0, 0, DateTimeKind.Utc), Description = "Tageslinsen", LensRightName = "Tag R", LensLeftName = "Tag L",
            LensRightLastReplacement = new DateTime(2026, 11, 2, 12, 0, 0, DateTimeKind.Utc), LensLeftLastReplacement = new DateTime(2026, 11, 9, 12, 0, 0, DateTimeKind.Utc),
        });

        var screen = await Run("menu", $"tap {Labels.MyContactlens}", "wait Tageslinsen");

        Assert.Matches("Rechts\nLinks\n(.*\n)*Tag R\nTag L\n(.*\n)*02.11.2026\n09.11.2026", screen);
    }

    [Fact]
    public async Task Audiograms_TheLatestIsDrawnFromItsMeasurements_AndAnArchivedOneWhenChosen()
    {
        // The latest audiogram sits at 20 dB left and 60 dB right, the archived one at 40 dB left
        // and 80 dB right. Each level appears in only one drawing's expected line, except for the
        // checks that prove a level is absent.
        Create("Audiograms", Audiogram(new DateTime(2026, 9, 15, 12, 0, 0, DateTimeKind.Utc), left: 20, right: 60));
        Create("Audiograms", Audiogram(new DateTime(2025, 3, 20, 12, 0, 0, DateTimeKind.Utc), left: 40, right: 80));
        var shots = Directory.CreateTempSubdirectory("elvoro-shots").FullName;

        // shot saves the drawings on screen into the folder; going by the assertions, drawing1 is
        // the latest measurement and drawing2 the archived one chosen by the tap.
        var screen = await Run("menu", $"tap {Labels.MyHearingAssets}", "wait (Zeichnung)", "tap Messung vom 20.03.2025", $"shot {shots}");

        Assert.Contains("Letzte Messung vom 15.09.2026", screen);
        using (var latest = SKBitmap.Decode(Path.Combine(shots, "drawing1.png")))
        {
            // The line from 125 Hz to 250 Hz passes between both points: blue for the left ear,
            // red for the right; the chart stays blank where no measurement is.
            Assert.True(IsNear(latest, Line(latest, 20), SKColor.Parse("#1818f6")));
            Assert.True(IsNear(latest, Line(latest, 60), SKColor.Parse("#fd1811")));
            // 40 dB is only in the archived audiogram, so neither colour may appear at that height
            // in the latest one.
            Assert.False(IsNear(latest, Line(latest, 40), SKColor.Parse("#1818f6")));
            Assert.False(IsNear(latest, Line(latest, 40), SKColor.Parse("#fd1811")));
        }
        using var archived = SKBitmap.Decode(Path.Combine(shots, "drawing2.png"));
        Assert.True(IsNear(archived, Line(archived, 40), SKColor.Parse("#1818f6")));
        Assert.False(IsNear(archived, Line(archived, 20), SKColor.Parse("#1818f6")));
        Directory.Delete(shots, true);
    }

    [Fact]
    public async Task Orders_CompletedOnesShowWithoutAnOpenOne_AndOpenOnesWithTheirStatus()
    {
        Create("Orders", new { Title = "Batterien", IsCompleted = true, StatusText = "Abgeholt", CreatedAt = new DateTime(2026, 10, 1, 12, 0, 0, DateTimeKind.Utc) });

        // Called directly instead of through Run, because the script contains an Action that
        // creates an open order while the app is already showing the list; refresh then has to
        // pick it up.
        var screen = await AppProcess.RunAsync(_phone, registered.BackendUrl, [.. PinCommands(RegisteredPhone.Pin), "wait [HomePage]",
            "menu", $"tap {Labels.MyOrders}", "wait Abgeholt",
            (Action)(() => Create("Orders", new { Title = "Neue Brille", IsCompleted = false, StatusText = "In Fertigung", CreatedAt = new DateTime(2026, 12, 1, 12, 0, 0, DateTimeKind.Utc) })),
            "refresh", "wait In Fertigung"]);

        // The slice ends at the first appearance of the open order, so it covers only what was
        // shown before the refresh, when the completed order was the only one.
        var completedOnly = screen[screen.IndexOf("[MeineAuftraegePage]", StringComparison.Ordinal)..screen.IndexOf("In Fertigung", StringComparison.Ordinal)];
        Assert.Contains("Batterien", completedOnly);
        // The label is matched case-insensitively, so the check holds in whatever letter case the
        // screen shows it.
        Assert.Matches($"Neue Brille\nIn Fertigung\n(?i:{Labels.StateCompleted})\n(.*\n)*Batterien\nAbgeholt", screen);
    }

    [Fact]
    public async Task ServicePlan_ShowsUpcomingAndPastEntries_WithTheWholeDaysUntilTheStart()
    {
        // Start is a date at midnight five days ahead, so the expected count of whole days is 5
        // whatever the time of day the test runs; the past entry below carries a DoneDate and
        // belongs to the history.
        Create("Services", new { Title = "Reinigung", PeriodDescription = "Im nächsten Monat", Start = DateTime.UtcNow.Date.AddDays(5), End = DateTime.UtcNow.AddDays(50) });
        Create("Services", new { Title = "Kontrolle", PeriodDescription = "Im Sommer", Start = DateTime.UtcNow.AddDays(-120), End = DateTime.UtcNow.AddDays(-90), DoneDate = DateTime.UtcNow.AddDays(-100) });

        var screen = await Run("menu", $"tap {Labels.MyServiceplan}", "wait Kontrolle");

        Assert.Matches($"{Labels.NextServiceplans}\nIm nächsten Monat(.*\n)*Reinigung\n{Labels.ServiceplansHistory}\nIm Sommer(.*\n)*Kontrolle", screen);
        Assert.Contains(string.Format(Labels.TimeToServiceInDays, 5), screen);
    }

    [Fact]
    public async Task Documents_FilterByCategory_OpenWithTheServersFile_AndTellWhenTheyExpire()
    {
        Guid invoice = Guid.NewGuid(), offer = Guid.NewGuid();
        byte[] file = [37, 80, 68, 70, 45, 49, 46, 52, 10, 9, 8, 7];
        // Only the invoice gets a file on the server, stored under its Id in the store's Files
        // map, and the store lock is held while writing.
        lock (registered.Store.Lock) registered.Store.Files[invoice] = file;
        Create("Documents", new { Id = invoice, Category = "Rechnungen", Name = "Rechnung.pdf", UploadAt = DateTime.UtcNow.AddDays(-5) });
        Create("Documents", new { Id = offer, Category = "Angebote", Name = "Angebot.pdf", UploadAt = DateTime.UtcNow.AddDays(-4), AvailableUntil = DateTime.UtcNow.AddDays(30) });

        // The filter answer picks the invoice category, and tapping the invoice downloads and
        // opens it.
        var screen = await Run("menu", $"tap {Labels.MyDocuments}", "wait Angebot.pdf", $"tap {Labels.Filter}", "answer Rechnungen",
            "tap Rechnung.pdf", "wait öffnet");

        // The offer's AvailableUntil date must appear in dd.MM.yyyy form inside the availability
        // hint, which is shown before any filtering.
        Assert.Contains(string.Format(Labels.AvailableHints, DateTime.UtcNow.AddDays(30).ToString("dd.MM.yyyy")), screen);
        var filtered = screen[screen.LastIndexOf("[MeineDokumentePage]", StringComparison.Ordinal)..];
        Assert.DoesNotContain("Angebot.pdf", filtered);
        // The download is saved in the phone folder under files, then the document Id in D format,
        // then the document name, and the bytes must match the server's file exactly.
        var opened = Path.Combine(_phone, "files", invoice.ToString("D"), "Rechnung.pdf");
        Assert.Contains($"[Android] öffnet die Datei {opened}", screen);
        Assert.Equal(file, File.ReadAllBytes(opened));
    }

    private void Create(string kind, object record)
    {
        // The anonymous object becomes a JObject, and an Id is added only when the record has
        // none; CustomerId always becomes the fixture's customer, so the record shows up for the
        // registered phone.
        var data = JObject.FromObject(record);
        data["Id"] ??= Guid.NewGuid();
        data["CustomerId"] = registered.CustomerId;
        lock (registered.Store.Lock) registered.Shop.Create(kind, data);
    }

    /// <summary>
    /// Air conduction on both ears, each ear at one level on every frequency.
    /// </summary>
    private static object Audiogram(DateTime measuredOn, int left, int right)
        => new { MeasuredOn = measuredOn, Measurements = new[] { Measurement(0, left), Measurement(1, right) } };

    /// <summary>
    /// Every one of the twelve frequencies gets the same level, so the drawn curve is a flat line
    /// at that dB; the Side value (0 left, 1 right) is what Audiogram passes.
    /// </summary>
    private static JObject Measurement(int side, int dB)
    {
        var measurement = new JObject { ["Side"] = side, ["Type"] = 0 };
        foreach (var hz in new[] { 125, 250, 500, 750, 1000, 1500, 2000, 3000, 4000, 6000, 8000, 12000 })
        {
            measurement[$"Hz{hz}"] = new JObject { ["dB"] = dB, ["PointType"] = 1 };
        }
        return measurement;
    }

    /// <summary>
    /// Where the line from 125 Hz to 250 Hz at that level lies on the drawing: halfway between the
    /// chart's points (x 44.5 and 117.9, y 68.1 + 3.66 a dB) of the 560-unit square chart.
    /// </summary>
    private static SKPointI Line(SKBitmap drawing, int dB)
        => new((int)Math.Round((44.5 + 117.9) / 2 * drawing.Width / 560), (int)Math.Round((68.1 + dB * 3.66) * drawing.Height / 560));

    /// <summary>
    /// Looks at a 5×5 window around the point and accepts a pixel whose summed red, green and blue
    /// differences from the colour are below 90, which allows for anti-aliasing.
    /// </summary>
    private static bool IsNear(SKBitmap drawing, SKPointI at, SKColor color)
    {
        for (var x = at.X - 2; x <= at.X + 2; x++)
            for (var y = at.Y - 2; y <= at.Y + 2; y++)
            {
                var pixel = drawing.GetPixel(x, y);
                if (Math.Abs(pixel.Red - color.Red) + Math.Abs(pixel.Green - color.Green) + Math.Abs(pixel.Blue - color.Blue) < 90) return true;
            }
        return false;
    }

    /// <summary>
    /// Every script first unlocks with the fixture's PIN and waits for the home page, because the
    /// copied phone is already registered.
    /// </summary>
    private Task<string> Run(params string[] commands)
        => AppProcess.RunAsync(_phone, registered.BackendUrl, [.. PinCommands(RegisteredPhone.Pin), "wait [HomePage]", .. commands]);
}
