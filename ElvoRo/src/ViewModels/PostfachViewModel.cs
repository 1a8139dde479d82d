/*
 * Backs a mailbox screen with an inbox tab and a sent tab. Initialize loads both lists and the
 * branch name, then on the dispatcher replaces the collections and selects a tab. The static
 * ShouldDisplaySent lets a caller request the sent tab once. Tab taps set the two visibility flags
 * and then raise change notifications for the four computed header colours, which read those
 * flags. Deletes update the list and the service, and the visibility helpers set IsDataAvailable
 * and hide an emptied tab. Tapping a message or compose navigates by route with query parameters.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Common.Interfaces;
using ElvoRo.Interfaces;
using ElvoRo.Models;
using ElvoRo.Resources;
using ElvoRo.Utils;
using Microsoft.Extensions.Logging;
using Microsoft.Maui.Graphics;

namespace ElvoRo.ViewModels;

public class PostfachViewModel : ViewModelBase
{
    /// <summary>
    /// Static, so it can be set before this screen is built; Initialize resets it after honouring
    /// it.
    /// </summary>
    public static bool ShouldDisplaySent { get; set; } = false;
    private ObservableCollection<Message> _inBoxMessages = new();
    private ObservableCollection<Message> _sentMessages = new();
    private bool _isInBoxVisible;
    private bool _isSentVisible;
    private string _branchName = string.Empty;

    private readonly Func<IMessageService> _messageService;
    private readonly Func<IBranchService> _branchService;
    private readonly IMapperService _mapperService;

    /// <summary>
    /// The constructor overwrites this with the customization colour, so the literal applies only
    /// until then.
    /// </summary>
    private readonly Color _postBoxHeaderActive = Color.FromArgb("717171");
    private readonly Color _postBoxHeaderUnactive = Color.FromArgb("9F9F9F");
    private readonly Color _backgroundColorLightGray = Color.FromArgb("ECF0F1");

    public PostfachViewModel(ParamContainer paramContainer,
        Func<IMessageService> messageService,
        Func<IBranchService> branchService,
        IMapperService mapperService) : base(paramContainer)
    {
        HeaderImage = "header_postfach.jpg";
        Title = Labels.Postbox;
        _messageService = messageService;
        _branchService = branchService;
        _mapperService = mapperService;
        _postBoxHeaderActive = _customizationService.ButtonIconColor;
        TapInBoxCommand = new Command(TapInBox);
        TapSentCommand = new Command(TapSent);
        DeleteSelectedInBoxCommand = new Command<Message>(async m => await DeleteSelectedInBox(m));
        DeleteSelectedSentCommand = new Command<Message>(async m => await DeleteSelectedSent(m));
        TapReadInBoxMessageCommand = new Command<Message>(async m => await TapReadInBoxMessageAsync(m));
        TapReadSentMessageCommand = new Command<Message>(async m => await TapReadSentMessageAsync(m));
        TapSendMessageCommand = new Command(async () => await TapSendMessageAsync());
    }

    public override async Task Initialize()
    {
        // The tuple is deconstructed into inbox and sent, and both are materialized with ToList
        // before being handed to the dispatcher.
        var (inbox, sent) = await _messageService().GetMessagesAsync();

        var inBoxMessageList = inbox.ToList();
        var sendMessagesList = sent.ToList();
        var branchName = await _branchService().GetBranchNameAsync();

        // The collections are replaced on the dispatcher. Tab selection sits outside the try, so
        // it still runs if the assignments throw.
        Application.Current.Dispatcher.Dispatch(() =>
        {
            try
            {
                InBoxMessages = new ObservableCollection<Message>(inBoxMessageList);
                SentMessages = new ObservableCollection<Message>(sendMessagesList);
                BranchName = branchName;
            }
            catch (Exception e)
            {
                _logger?.LogError(e, $"Fehler in PostfachViewModel");
            }
            // The flag is cleared when used, so a later Initialize falls back to the inbox.
            if (ShouldDisplaySent)
            {
                ShouldDisplaySent = false;
                TapSent();
            }
            else
            {
                TapInBox();
            }
        });
    }
    #region Properties

    public ObservableCollection<Message> InBoxMessages
    {
        get => _inBoxMessages;
        set => SetProperty(ref _inBoxMessages, value);
    }

    public ObservableCollection<Message> SentMessages
    {
        get => _sentMessages;
        set => SetProperty(ref _sentMessages, value);
    }

    public bool IsInboxVisible
    {
        get
        {
            // Each read while the inbox is hidden also raises a change notification for
            // IsSentVisible.
            if (_isInBoxVisible == false)
            {
                OnPropertyChanged(nameof(IsSentVisible));
            }
            return _isInBoxVisible;
        }
        set => SetProperty(ref _isInBoxVisible, value);
    }

    public bool IsSentVisible
    {
        get => _isSentVisible;
        set => SetProperty(ref _isSentVisible, value);
    }

    /// <summary>
    /// Has no setter, so bindings see a new colour only through the explicit OnPropertyChanged
    /// calls in TapInBox and TapSent.
    /// </summary>
    public Color InBoxTextColor
    {
        get
        {
            if (IsInboxVisible)
            {
                return _postBoxHeaderActive;
            }
            return _postBoxHeaderUnactive;
        }
    }

    /// <summary>
    /// An inactive tab's underline takes the light background colour, while its text takes the
    /// inactive grey.
    /// </summary>
    public Color InboxUnderlineColor
    {
        get
        {
            if (IsInboxVisible)
            {
                return _postBoxHeaderActive;
            }
            return _backgroundColorLightGray;
        }
    }

    public Color SentTextColor
    {
        get
        {
            if (IsSentVisible)
            {
                return _postBoxHeaderActive;
            }
            return _postBoxHeaderUnactive;
        }
    }

    public Color SentUnderlineColor
    {
        get
        {
            if (IsSentVisible)
            {
                return _postBoxHeaderActive;
            }
            return _backgroundColorLightGray;
        }
    }

    public string BranchName
    {
        get => _branchName;
        set => SetProperty(ref _branchName, value);
    }

    /// <summary>
    /// The compose action is hidden whenever the customization marks the app as read-only.
    /// </summary>
    public bool IsSendMessageVisible => !_customizationService.IsAppReadonly;
    #endregion

    #region Commands

    public ICommand TapInBoxCommand { get; }
    public ICommand TapSentCommand { get; }
    public ICommand DeleteSelectedInBoxCommand { get; }
    public ICommand DeleteSelectedSentCommand { get; }
    public ICommand TapReadInBoxMessageCommand { get; }
    public ICommand TapReadSentMessageCommand { get; }
    public ICommand TapSendMessageCommand { get; }
    #endregion

    #region Command Implementations

    /// <summary>
    /// A null command parameter is ignored.
    /// </summary>
    private async Task DeleteSelectedInBox(Message message)
    {
        if (message == null)
        {
            return;
        }

        try
        {
            // The message leaves the bound list before the service deletes it. The unread count is
            // refreshed only for inbox deletions.
            InBoxMessages.Remove(message);
            await _messageService().DeleteMessageAsync(message.Id);
            await _messageService().UpdateUnreadMessagesCount();
            UpdateInBoxVisibility();
        }
        catch (Exception e)
        {
            // Failures are logged and swallowed, so the command never throws to the UI.
            _logger?.LogError(e, "Error in 'DeleteSelectedInBox'.");
            return;
        }
    }

    private async Task DeleteSelectedSent(Message message)
    {
        if (message == null)
        {
            return;
        }

        try
        {
            // Sent messages do not affect the unread count, so only the delete and the visibility
            // check follow.
            SentMessages.Remove(message);
            await _messageService().DeleteMessageAsync(message.Id);
            UpdateSendVisibility();
        }
        catch (Exception e)
        {
            _logger?.LogError(e, "Error in 'DeleteSelectedSent'.");
            return;
        }
    }

    private void TapInBox()
    {
        // The flags are set before the colour notifications so the colour getters read the new tab
        // state.
        IsInboxVisible = true;
        IsSentVisible = false;
        OnPropertyChanged(nameof(InBoxTextColor));
        OnPropertyChanged(nameof(InboxUnderlineColor));
        OnPropertyChanged(nameof(SentTextColor));
        OnPropertyChanged(nameof(SentUnderlineColor));
        UpdateInBoxVisibility();
    }

    private void TapSent()
    {
        IsInboxVisible = false;
        IsSentVisible = true;
        OnPropertyChanged(nameof(InBoxTextColor));
        OnPropertyChanged(nameof(InboxUnderlineColor));
        OnPropertyChanged(nameof(SentTextColor));
        OnPropertyChanged(nameof(SentUnderlineColor));
        UpdateSendVisibility();
    }

    private async Task TapReadInBoxMessageAsync(Message message)
    {
        // Only inbox messages pass isSendMessageVisible=True to the read page; sent messages omit
        // the parameter.
        await Shell.Current.GoToAsync($"PostfachReadMessagePage?messageId={message.Id}&isSendMessageVisible=True");
    }

    private async Task TapReadSentMessageAsync(Message message)
    {
        await Shell.Current.GoToAsync($"PostfachReadMessagePage?messageId={message.Id}");
    }

    private async Task TapSendMessageAsync()
    {
        // Guid.Empty is turned into null by the compose view model's LastMessageId setter, which
        // selects new-message mode.
        await Shell.Current.GoToAsync($"PostfachSendMessagePage?lastMessageId={Guid.Empty}");
    }

    #endregion

    #region Misc

    /// <summary>
    /// A non-empty inbox only sets IsDataAvailable. Emptying it, for example by deleting the last
    /// message, also clears IsInboxVisible.
    /// </summary>
    private void UpdateInBoxVisibility()
    {
        if (InBoxMessages.Any())
        {
            IsDataAvailable = true;
            return;
        }

        IsInboxVisible = false;
        IsDataAvailable = false;
    }

    /// <summary>
    /// Mirrors UpdateInBoxVisibility for the sent list, clearing IsSentVisible once the list is
    /// empty.
    /// </summary>
    private void UpdateSendVisibility()
    {
        if (SentMessages.Any())
        {
            IsDataAvailable = true;
            return;
        }

        IsSentVisible = false;
        IsDataAvailable = false;
    }

    #endregion
}
