/*
 * Runs the app as a separate process on a phone directory that was registered once and shared
 * through the class fixture, and returns the screen text. Each Run feeds the app a script of wait,
 * tap, type, answer and check commands. Each test works on its own copy of that directory, so a
 * saved PIN, a changed PIN or a pause stays within one test. Server-side effects are checked
 * through the fixture's Device record.
 */
using Newtonsoft.Json.Linq;
using ElvoRo.Resources;
using static ElvoRo.Tests.RegistrationTests;

namespace ElvoRo.Tests;

/// <summary>
/// Unlocking, the saved PIN, pausing notifications and changing the PIN, from the program's
/// start on a phone registered once against the shop's backend replacement.
/// </summary>
public class PinAndSettingsTests(RegisteredPhone registered) : IClassFixture<RegisteredPhone>, IDisposable
{
    private const string Pin = RegisteredPhone.Pin;
    /// <summary>
    /// xUnit builds a new instance for every test, so each test copies the registered phone afresh.
    /// </summary>
    private readonly string _phone = registered.CopyOfPhone();

    /// <summary>
    /// The recursive delete removes the copy together with anything the app wrote into it.
    /// </summary>
    public void Dispose() => Directory.Delete(_phone, true);

    [Fact]
    public async Task WrongPin_IsRefused_RightPinWithSaveUnlocks_AndTheNextStartUnlocksByItself()
    {
        // The wrong PIN raises the InvalidPIN dialog, which has to be answered before SavePIN is
        // checked and the right PIN is typed.
        var screen = await Run([.. PinCommands("1357"), $"wait {Labels.InvalidPIN}", "answer OK", $"check {Labels.SavePIN}", .. PinCommands(Pin), "wait [HomePage]"]);
        Assert.Contains(Labels.InvalidPIN, screen);
        Assert.Contains("[HomePage]", screen);

        // There are no PIN commands here, so reaching HomePage shows that the saved PIN unlocked
        // the app.
        var restart = await Run("wait [HomePage]");
        Assert.DoesNotContain("[LoginPage]", restart);
        Assert.Contains("[HomePage]", restart);
    }

    [Fact]
    public async Task PausingNotifications_ReachesTheServer_AndResumingActivatesThemAgain()
    {
        // A language saved earlier is restored at the start: the pause date reads in English.
        File.WriteAllText(Path.Combine(_phone, "Documents", "MeinHörenLanguage.txt"), "en");
        var settings = OpenSettings();
        var paused = await Run([.. settings, "tap Bearbeiten", "wait Abbrechen", "answer Für 1 Woche pausieren", "wait Pausiert bis"]);
        Assert.Matches(@"Pausiert bis \d{1,2}/\d{1,2}/\d{4}", paused);
        // Pausing is written to the server's device record, so PauseNotificationTill is no longer
        // JSON null.
        Assert.NotEqual(JTokenType.Null, registered.Device()["PauseNotificationTill"]!.Type);

        // Resuming sets PauseNotificationTill back to null on the server.
        var screen = await Run([.. settings, "tap Bearbeiten", "wait Abbrechen", "answer Benachrichtigungen aktivieren", $"wait {Labels.PushNotificationActive}"]);
        Assert.Contains(Labels.PushNotificationActive, screen);
        Assert.Equal(JTokenType.Null, registered.Device()["PauseNotificationTill"]!.Type);
    }

    [Fact]
    public async Task ChangingThePin_NeedsTheOldOne_ThenOnlyTheNewOneUnlocks()
    {
        // The first attempt uses a wrong old PIN and gets Wronginput. The second uses the real
        // PIN, and it saves 8642.
        var screen = await Run([.. OpenSettings(), $"tap {Labels.ChangePIN}", "wait [PinAendernPage]",
            "type Alte Pin = 1357", "type Neue Pin = 8642", "tap Bestätigen", $"wait {Labels.Wronginput}", "answer OK",
            $"type Alte Pin = {Pin}", "type Neue Pin = 8642", "tap Bestätigen", "wait [HomePage]"]);
        Assert.Contains(Labels.Wronginput, screen);

        // The restart uses the same phone copy, so the old PIN is now refused and only 8642
        // reaches HomePage.
        var restart = await Run([.. PinCommands(Pin), $"wait {Labels.InvalidPIN}", "answer OK", .. PinCommands("8642"), "wait [HomePage]"]);
        Assert.Contains(Labels.InvalidPIN, restart);
        Assert.Contains("[HomePage]", restart);
    }

    /// <summary>
    /// Every call starts the app anew on the same directory, so state carries over from one Run to
    /// the next.
    /// </summary>
    private Task<string> Run(params string[] commands) => AppProcess.RunAsync(_phone, registered.BackendUrl, commands);

    /// <summary>
    /// The Settings label is tapped twice. Waiting for "App-Version" makes sure the first page has
    /// loaded before the second tap.
    /// </summary>
    private static string[] OpenSettings()
        => [.. PinCommands(Pin), "wait [HomePage]", "menu", $"tap {Labels.Settings}", "wait App-Version", $"tap {Labels.Settings}", $"wait {Labels.ChangePIN}"];
}
