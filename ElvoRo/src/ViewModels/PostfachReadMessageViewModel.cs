/*
 * Shows one mailbox message with its related messages and attachments, and offers reply, delete
 * and back navigation. Initialize loads the message by MessageId, records the id in MessagesCache
 * and sets a PostfachViewModel flag for branch messages. It then fetches the related messages and
 * queues the UI update on the dispatcher. Last, it marks the message read and refreshes the unread
 * count. The newsletter id taken from the message is kept for later attachment downloads.
 */
using ElvoRo.Interfaces;
using ElvoRo.Models;
using ElvoRo.Models.SubModels;
using ElvoRo.Resources;
using ElvoRo.Services.Core;
using ElvoRo.Utils;
using Microsoft.Extensions.Logging;
using Microsoft.Maui.Controls;
using System.Windows.Input;
using ElvoRo.Views;

namespace ElvoRo.ViewModels;

public class PostfachReadMessageViewModel : ViewModelBase
{
    private Guid _messageId;
    /// <summary>
    /// Filled by Initialize; OpenAttachmentAsync needs its value whenever an attachment file is not
    /// yet on disk.
    /// </summary>
    private Guid? _newsletterId;
    private string _subject;
    private string _category;
    private bool _isSendMessageVisible;
    private List<MessageAttachment> _messageAttachments;
    private List<ReadMessage> _readMessages = [];

    private readonly Func<IMessageService> _messageServiceFactory;

    public PostfachReadMessageViewModel(ParamContainer paramContainer, Func<IMessageService> messageServiceFactory)
    : base(paramContainer)
    {
        _messageServiceFactory = messageServiceFactory;

        SendMessageCommand = new Command(async () => await SendMessageAsync());
        GoBackCommand = new Command(async () => await GoBackAsync());
        DeleteCommand = new Command(async () => await DeleteAsync());
        OpenAttachment = new Command<MessageAttachment>(OpenAttachmentAsync);
    }
    public ICommand SendMessageCommand { get; }

    public ICommand GoBackCommand { get; }

    public ICommand DeleteCommand { get; }

    public ICommand OpenAttachment { get; }
    public Guid MessageId
    {
        get => _messageId;
        set => SetProperty(ref _messageId, value);
    }

    public bool IsSendMessageVisible
    {
        // A read-only app hides the reply action whatever the stored flag says.
        get => _isSendMessageVisible && !_customizationService.IsAppReadonly;
        set => SetProperty(ref _isSendMessageVisible, value);
    }

    public string Category
    {
        get => _category;
        set => SetProperty(ref _category, value);
    }

    public string Subject
    {
        get => _subject;
        set => SetProperty(ref _subject, value);
    }

    public List<MessageAttachment> MessageAttachments
    {
        get => _messageAttachments;
        set => SetProperty(ref _messageAttachments, value);
    }

    public List<ReadMessage> ReadMessages
    {
        get => _readMessages;
        set => SetProperty(ref _readMessages, value);
    }

    public override async Task Initialize()
    {
        IMessageService messageService = _messageServiceFactory();

        // The id goes into the cache before loading, while the service call that marks the message
        // read comes only after the UI update has been queued.
        MessagesCache.ReadMessageIds.Add(MessageId);
        Message message = messageService.GetMessage(MessageId);
        _newsletterId = message.NewsletterId;

        TrySetPostfachDisplaySent(message.RecipientType);

        var readMessages = await messageService.GetRelatedMessagesAsync(message);
        // Every related message starts expanded and the first is flagged; First() throws on an
        // empty list, so GetRelatedMessagesAsync has to return at least one entry.
        readMessages.ForEach(x => x.IsExpanded = true);
        readMessages.First().IsFirstMessage = true;
        // Property updates are dispatched to the UI thread and not awaited, so their errors are
        // logged inside, and the read marking below goes ahead at once.
        Application.Current.Dispatcher.Dispatch(() =>
        {
            try
            {
                Title = message.Subject;
                Subject = message.Subject;
                MessageAttachments = message.MessageAttachments;
                Category = message.RecipientType.GetDescription();
                ReadMessages = readMessages;
            }
            catch (Exception ex)
            {
                _logger?.LogError(ex, "Fehler in PostfachReadMessageViewModel");
            }
        });

        await messageService.SetMessageAsReadAsync(message);

        await messageService.UpdateUnreadMessagesCount();
    }

    private static void TrySetPostfachDisplaySent(RecipientType recipientType)
    {
        // Only branch messages set the static flag; other types leave it as it is.
        if (recipientType == RecipientType.Branch)
            PostfachViewModel.ShouldDisplaySent = true;
    }

    private async Task SendMessageAsync()
    {
        await Shell.Current.GoToAsync($"{nameof(PostfachSendMessagePage)}" +
                   $"?lastMessageId={MessageId}");
    }

    private async Task DeleteAsync()
    {
        try
        {
            // Deletion and the return navigation happen only after the user confirms; errors are
            // logged without an alert.
            bool confirmDelete = await _alertService.DisplayAlertAsync(Labels.Delete, Labels.DoYouWantToDeleteThisMessage, Labels.Yes, Labels.No);

            if (confirmDelete)
            {
                await _messageServiceFactory().DeleteMessageAsync(MessageId);
                await Shell.Current.GoToAsync("..");
            }
        }
        catch (Exception ex)
        {
            _logger?.LogError(ex, "Fehler in PostfachReadMessageViewModel Delete");
        }
    }

    private static async Task GoBackAsync()
    {
        await Shell.Current.GoToAsync("..");
    }

    /// <summary>
    /// async void because Command&lt;T&gt; calls it as an action, so every error is caught inside.
    /// The path comes from the attachment id and name, and the download runs only when that file is
    /// missing, so later opens reuse the saved file.
    /// </summary>
    private async void OpenAttachmentAsync(MessageAttachment messageAttachment)
    {
        try
        {
            var filePath = AttachmentHelper.GetFilePath(messageAttachment.AttachmentId, messageAttachment.Name);

            if (!File.Exists(filePath))
                await AttachmentHelper.DownloadAndSaveNewsletterAttachmentAsync(_newsletterId!.Value, messageAttachment.AttachmentId, filePath);

            AttachmentHelper.DisplayPdf(filePath);
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Failed to download PDF.");
            App.GetService<IAlertService>()?.DisplayAlert("Fehler", "Fehler bei Dateiherunterladen.", "OK");
        }
    }
}
