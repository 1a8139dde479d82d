/*
 * Drives the compose screen, which either writes a new message or replies to an existing one.
 * Initialize picks the mode. A pending static WrittenMessageId is first moved into LastMessageId,
 * whose setter maps Guid.Empty to null and, through TrySetSubject, locks or unlocks the subject.
 * Reply mode loads the related thread, marks the last message read and refreshes the unread count.
 * New mode collapses the history pane. Sending validates the subject through
 * ValidateSubjectCommand, builds and sends a Message, synchronizes and navigates back, while
 * _isMessageSent blocks repeat sends and back taps.
 */
using System.Windows.Input;
using ElvoRo.Interfaces;
using ElvoRo.Models;
using ElvoRo.Models.SubModels;
using ElvoRo.Resources;
using ElvoRo.Services.Core;
using ElvoRo.Utils;
using Microsoft.Extensions.Logging;

namespace ElvoRo.ViewModels;

public class PostfachSendMessageViewModel : ViewModelBase
{
    /// <summary>
    /// Held as a factory and invoked at each use, so every call site asks the delegate for its
    /// service.
    /// </summary>
    private readonly Func<IMessageService> _messageService;
    private readonly IToastService _toastService;
    /// <summary>
    /// Set before the send starts and reset only in the catch. After a successful send it stays
    /// true, so later send or back taps return early and DoGoBackToPostBox shows the success toast.
    /// </summary>
    private bool _isMessageSent;
    private Guid? _lastMessageId;
    private List<ReadMessage> _messages = new();
    private string _subject;
    private bool _isSubjectEnabled;
    private bool _shouldValidateSubject;
    private string _content;
    private string _submitButton;
    /// <summary>
    /// Holds the answer to the cancel prompt in GoBackAsync; DoGoBackToPostBox reads it to choose
    /// the cancel toast.
    /// </summary>
    private bool _isMessageCancel;
    /// <summary>
    /// Star lets the history row take the remaining space; TryHideHistory collapses it to 0 and
    /// DisplayHistory restores Star.
    /// </summary>
    private GridLength _historyHeight = GridLength.Star;

    public PostfachSendMessageViewModel(ParamContainer paramContainer, Func<IMessageService> messageService, IToastService toastService) : base(paramContainer)
    {
        _messageService = messageService;
        _toastService = toastService;
        SendMessageCommand = new Command(async () => await SendMessageAsync());
        GoBackCommand = new Command(async () => await GoBackAsync());
        // SendMessageAsync awaits this command and aborts when it yields false.
        ValidateSubjectCommand = new ValidationCommand(ValidateSubject);
    }
    public IValidationCommand ValidateSubjectCommand { get; }
    public ICommand SendMessageCommand { get; }
    public ICommand GoBackCommand { get; }
    public string Subject
    {
        get => _subject;
        set => SetProperty(ref _subject, value);
    }

    public GridLength HistoryHeight
    {
        get => _historyHeight;
        set => SetProperty(ref _historyHeight, value);
    }

    private async Task<bool> ValidateSubject()
    {
        var isValid = IsSubjectValid(Subject);

        await DisplayValidationResultAsync(isValid, Labels.SubjectIsRequired);

        return isValid;
    }

    /// <summary>
    /// When ShouldValidateSubject is false, as in reply mode, any value passes, null included.
    /// Otherwise a null, empty or whitespace-only subject such as "  " fails.
    /// </summary>
    public bool IsSubjectValid(string value)
    {
        return !ShouldValidateSubject || !string.IsNullOrWhiteSpace(value);
    }

    private async Task DisplayValidationResultAsync(bool isValid, string message)
    {
        // The previous toast is dismissed first, so repeated checks do not stack toasts and a
        // valid result clears a stale error.
        _toastService.DismissLastToast();

        if (!isValid)
        {
            await _toastService.LongToastAsync(message);
        }
    }

    public string Content
    {
        get => _content;
        set => SetProperty(ref _content, value);
    }

    public Guid? LastMessageId
    {
        get => _lastMessageId;
        set
        {
            // Guid.Empty is stored as null, so the compose link with lastMessageId set to
            // Guid.Empty selects new-message mode. TrySetSubject runs on every assignment, even
            // when the value is unchanged.
            SetProperty(ref _lastMessageId, value == Guid.Empty ? null : value);
            TrySetSubject();
        }
    }

    public List<ReadMessage> Messages
    {
        get => _messages;
        set => SetProperty(ref _messages, value);
    }

    public bool IsSubjectEnabled
    {
        get => _isSubjectEnabled;
        set => SetProperty(ref _isSubjectEnabled, value);
    }

    public bool ShouldValidateSubject
    {
        get => _shouldValidateSubject;
        set => SetProperty(ref _shouldValidateSubject, value);
    }

    /// <summary>
    /// Static, so the value outlives any one instance. Initialize consumes and clears it, which
    /// makes it apply to a single screen only.
    /// </summary>
    public static Guid? WrittenMessageId { get; set; }

    public string SubmitButton
    {
        get => _submitButton;
        set => SetProperty(ref _submitButton, value);
    }

    public override async Task Initialize()
    {
        // A pending written id overrides any LastMessageId already set, and clearing it keeps the
        // next instance from reusing it.
        if (WrittenMessageId != null)
        {
            LastMessageId = WrittenMessageId.Value;
            WrittenMessageId = null;
        }

        if (LastMessageId is null)
        {
            InitializeSendMessage();
        }
        else
        {
            await InitializeAnswerMessage();
        }
    }

    private async Task InitializeAnswerMessage()
    {
        if (LastMessageId is not Guid messageId)
        {
            return;
        }

        var messageService = _messageService();

        // The id is recorded in the read cache before the message is loaded.
        MessagesCache.ReadMessageIds.Add(messageId);

        Title = "Antworten";
        SubmitButton = Labels.ReplyMessage;

        var lastMessage = messageService.GetMessage(messageId);

        var messages = await messageService.GetRelatedMessagesAsync(lastMessage);

        // The guard matters because First() throws on an empty list. Every message starts
        // expanded, and only the first is flagged.
        if (messages.Count > 0)
        {
            messages.ForEach(x => x.IsExpanded = true);
            messages.First().IsFirstMessage = true;
        }

        // The UI-bound properties are set on the dispatcher, and the reply screen uses Pan for the
        // soft keyboard. Errors here are logged, not rethrown.
        Application.Current.Dispatcher.Dispatch(() =>
        {
            try
            {
                Subject = lastMessage.Subject;
                Messages = messages;
                Microsoft.Maui.Controls.PlatformConfiguration.AndroidSpecific.Application.UseWindowSoftInputModeAdjust(Application.Current.On<Microsoft.Maui.Controls.PlatformConfiguration.Android>(),
                    Microsoft.Maui.Controls.PlatformConfiguration.AndroidSpecific.WindowSoftInputModeAdjust.Pan);
            }
            catch (Exception e)
            {
                _logger?.LogError(e, "Fehler in PostfachSendMessageViewModel");
            }
        });

        // These calls do not wait for the dispatched block and run whether or not it succeeded.
        await messageService.SetMessageAsReadAsync(lastMessage);
        await messageService.UpdateUnreadMessagesCount();
    }

    private void InitializeSendMessage()
    {
        // New-message mode uses Resize for the soft keyboard. Messages is still the empty initial
        // list here, so TryHideHistory collapses the history row.
        Application.Current.Dispatcher.Dispatch(() =>
        {
            Title = "Neue Nachricht";
            SubmitButton = Labels.SendMessage;
            TryHideHistory();
            Microsoft.Maui.Controls.PlatformConfiguration.AndroidSpecific.Application.UseWindowSoftInputModeAdjust(Application.Current.On<Microsoft.Maui.Controls.PlatformConfiguration.Android>(),
                Microsoft.Maui.Controls.PlatformConfiguration.AndroidSpecific.WindowSoftInputModeAdjust.Resize);
        });
    }

    /// <summary>
    /// Collapses the history only when there is nothing to show; an existing thread keeps its
    /// current height.
    /// </summary>
    public void TryHideHistory()
    {
        if (Messages.Count > 0)
        {
            return;
        }

        HistoryHeight = new GridLength(0);
    }

    public void DisplayHistory()
    {
        HistoryHeight = GridLength.Star;
    }

    /// <summary>
    /// With no id, the subject is editable and required. With an id, the subject is copied from the
    /// referenced message, locked and exempt from validation.
    /// </summary>
    private void TrySetSubject()
    {
        if (LastMessageId is not Guid messageId)
        {
            IsSubjectEnabled = true;
            ShouldValidateSubject = true;
            return;
        }

        var messageService = _messageService();

        var message = messageService.GetMessage(messageId);

        Subject = message.Subject;
        IsSubjectEnabled = false;
        ShouldValidateSubject = false;
    }

    private async Task SendMessageAsync()
    {
        try
        {
            if (_isMessageSent)
            {
                return;
            }

            var isValid = await ValidateSubjectCommand.ExecuteAsync();

            if (!isValid)
            {
                return;
            }

            // The flag is set before the first await, so a second tap during the send returns at
            // the guard above.
            _isMessageSent = true;
            await DisplayAwaiterAsync();

            // ReplyOnMessageId is null for a new message and links the reply to the referenced
            // message otherwise.
            var newMessage = new Message
            {
                Id = Guid.NewGuid(),
                RecipientType = RecipientType.Branch,
                CreatedAt = DateTime.UtcNow,
                ReplyOnMessageId = LastMessageId,
                Subject = Subject,
                Content = Content
            };

            await _messageService().SendMessageAsync(newMessage);
            await _synchronisationServiceFactory().SynchronizeAsync();

            await DoGoBackToPostBox();
        }
        catch (Exception e)
        {
            // Clearing the flag lets the user retry after a failed send.
            _isMessageSent = false;
            _logger?.LogCritical(e, "Fehler bei Nachrichten senden.");
            _alertService.DisplayAlert(Labels.Error, Labels.ErrorSendMessage, Labels.Ok);
        }
        finally
        {
            // Runs on every exit, including the early returns taken before the awaiter was shown.
            HideAwaiter();
        }
    }

    public async Task GoBackAsync()
    {
        try
        {
            // Back taps are ignored once a send has started or finished.
            if (_isMessageSent)
            {
                return;
            }

            // Navigation happens only when the user confirms the prompt; declining keeps the draft
            // on screen.
            _isMessageCancel = await _alertService.DisplayAlertAsync(Labels.Cancel, Labels.CancelWriteMessage, Labels.Yes, Labels.No);

            if (!_isMessageCancel)
            {
                return;
            }

            await DoGoBackToPostBox();
        }
        catch (Exception e)
        {
            _logger?.LogError(e, "Fehler in PostfachSendMessageViewModel.GoBack()");
        }
    }

    private async Task DoGoBackToPostBox()
    {
        // Reply mode pops two navigation levels and a new message pops one.
        if (LastMessageId is null)
        {
            await Shell.Current.GoToAsync("..");
        }
        else
        {
            await Shell.Current.GoToAsync("../..");
        }


        // A sent message takes precedence over the cancel toast, and the cancel toast needs a
        // confirmed cancel.
        if (_isMessageSent)
        {
            await _toastService.LongToastAsync(Labels.MessageSentSuccess);
            return;
        }

        if (_isMessageCancel)
        {
            await _toastService.LongToastAsync(Labels.CancelSendingMessage);
        }
    }
}
