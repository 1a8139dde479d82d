/*
 * For each test, a fresh phone copy gets a new customer message with one attachment whose bytes
 * are placed in the store's file table. Every run unlocks with the PIN, opens the mailbox from the
 * menu and waits for that message before its own steps. The checks read the returned screen text
 * and, under the store's lock, the message records the app changed or sent. A step is either a
 * text command or an action run between commands.
 */
using Newtonsoft.Json.Linq;
using ElvoRo.Resources;
using static ElvoRo.Tests.RegistrationTests;

namespace ElvoRo.Tests;

/// <summary>
/// The mailbox, from the program's start on a registered phone: reading (with its attachment and
/// the unread badge), answering, writing and deleting messages.
/// </summary>
public class MailboxTests : IClassFixture<RegisteredPhone>, IDisposable
{
    private readonly RegisteredPhone _registered;
    private readonly string _phone;
    /// <summary>
    /// Each test instance gets a new message id, and the subject includes its first 8 characters,
    /// so it is unique in the store shared by the class.
    /// </summary>
    private readonly Guid _messageId = Guid.NewGuid();
    private readonly Guid _attachmentId = Guid.NewGuid();
    private readonly byte[] _attachment = [37, 80, 68, 70, 45, 49, 46, 52, 10, 1, 2, 3];
    private readonly string _subject;

    public MailboxTests(RegisteredPhone registered)
    {
        _registered = registered;
        _phone = registered.CopyOfPhone();
        _subject = "Neuigkeiten " + _messageId.ToString()[..8];
        // The file and the message are added under one lock, so the backend sees both together.
        lock (registered.Store.Lock)
        {
            registered.Store.Files[_attachmentId] = _attachment;
            registered.Shop.Create("Messages", JObject.FromObject(new
            {
                Id = _messageId, RecipientType = 0, registered.CustomerId, NewsletterId = Guid.NewGuid(), Subject = _subject, Content = "<p>Neue Hörsysteme sind da.</p>",
                Attachments = new[] { new { Id = _attachmentId, Name = "Info.pdf" } },
            }));
        }
    }

    public void Dispose() => Directory.Delete(_phone, true);

    [Fact]
    public async Task ReadingAMessage_ShowsItAndItsAttachment_TellsTheShop_AndTheBadgeFalls()
    {
        // The run opens the message, opens its attachment and goes back to the mailbox.
        var screen = await Run(Open($"tap {_subject}", "wait Neue Hörsysteme", "tap Info.pdf", "wait Info.pdf", "back", "wait [PostfachPage]"));

        // The unread count is read from the first mailbox page, before the message was opened.
        var unread = Badge(screen[screen.IndexOf("[PostfachPage]", StringComparison.Ordinal)..screen.IndexOf("[PostfachReadMessagePage]", StringComparison.Ordinal)]);
        Assert.True(unread > 0, screen);
        Assert.Contains("(Web: Neue Hörsysteme sind da.)", screen);
        // The app saves the attachment under files, in a folder named by the attachment id in D
        // format, with its own name.
        var opened = Path.Combine(_phone, "files", _attachmentId.ToString("D"), "Info.pdf");
        Assert.Contains($"[Android] öffnet die Datei {opened}", screen);
        // The saved bytes must equal the ones the store served.
        Assert.Equal(_attachment, File.ReadAllBytes(opened));
        // The last mailbox page, reached after going back, must show one fewer unread message.
        Assert.Equal(unread - 1, Badge(screen[screen.LastIndexOf("[PostfachPage]", StringComparison.Ordinal)..]));
        Assert.NotEqual(JTokenType.Null, Message(_messageId)["ReadFromCustomerAt"]!.Type);
    }

    [Fact]
    public async Task AnsweringAMessage_SendsTheAnswerToTheShop()
    {
        await Run(Open($"tap {_subject}", "wait Neue Hörsysteme", "tap Antworten", "wait [PostfachSendMessagePage]",
            $"type {Labels.WriteMessage} = Danke!", "tap postbox_send.png", "wait erfolgreich gesendet"));

        // This finds the customer's sent message that replies to the seeded one.
        var answer = SentByTheCustomer(x => (Guid?)x["ReplyOnMessageId"] == _messageId);
        Assert.Equal(_messageId, (Guid?)answer["ReplyOnMessageId"]);
        Assert.Equal("Danke!", (string)answer["Content"]!);
    }

    [Fact]
    public async Task WritingAMessage_NeedsASubject_ThenArrivesAtTheShop()
    {
        var screen = await Run(Open($"tap {Labels.WriteNewMessage}", "wait [PostfachSendMessagePage]", $"type {Labels.WriteMessage} = Wann habt ihr offen?", "tap postbox_send.png",
            "wait Betreff ein", $"type {Labels.Regarding} = Frage", "tap postbox_send.png", "wait erfolgreich gesendet"));

        // The first send has no subject, so it must be refused with the toast before the second
        // send succeeds.
        Assert.Contains("[Toast] Bitte geben Sie einen Betreff ein.", screen);
        Assert.Equal("Wann habt ihr offen?", (string)SentByTheCustomer(x => (string?)x["Subject"] == "Frage")["Content"]!);
    }

    [Fact]
    public async Task SwipingAMessage_DeletesIt_AndTellsTheShop()
    {
        // The user pulls the page down a moment after deleting.
        var screen = await Run([.. Open($"swipe {_subject}"), (Action)(() => Thread.Sleep(2000)), "refresh", "wait [PostfachPage]",
            (Action)(() => SpinWait.SpinUntil(() => Message(_messageId).Value<bool>("IsDeletedFromCustomer"), TimeSpan.FromSeconds(30)))]);

        // The text after the last page title is the mailbox as shown after the refresh, and it
        // must no longer list the subject.
        Assert.DoesNotContain(_subject, screen[screen.LastIndexOf("=== ", StringComparison.Ordinal)..]);
        // The last step waited up to 30 seconds for the store to set this flag, so the check does
        // not depend on timing.
        Assert.True(Message(_messageId).Value<bool>("IsDeletedFromCustomer"));
    }

    private JObject Message(Guid id)
    {
        // This returns the stored record's data for the given id.
        lock (_registered.Store.Lock) return _registered.Store.Kind("Messages")[id].Data;
    }

    private JObject SentByTheCustomer(Func<JObject, bool> which)
    {
        // Single throws unless exactly one message matches: sent by this customer (recipient type
        // 1) and accepted by the filter.
        lock (_registered.Store.Lock)
            return _registered.Store.Kind("Messages").Values.Single(x => x.CustomerId == _registered.CustomerId && x.Data.Value<int>("RecipientType") == 1 && which(x.Data)).Data;
    }

    /// <summary>
    /// These are the shared opening steps: unlock, wait for home, open the mailbox from the menu,
    /// and wait until the seeded message is listed.
    /// </summary>
    private object[] Open(params string[] then)
        => [.. PinCommands(RegisteredPhone.Pin), "wait [HomePage]", "menu", "tap Postfach", $"wait {_subject}", .. then];

    /// <summary>
    /// The unread count the page shows (the badge), 0 without one.
    /// </summary>
    private static int Badge(string page) => page.Split('\n').Where(l => l.Length > 0 && l.All(char.IsDigit)).Select(int.Parse).LastOrDefault();

    /// <summary>
    /// Steps are objects, so actions can sit between the text commands.
    /// </summary>
    private Task<string> Run(object[] steps) => AppProcess.RunAsync(_phone, _registered.BackendUrl, steps);
}
