/*
 * Shows a compose area for a message below an expandable history of earlier messages. Navigation
 * query values pass the last message id and the subject into the view model. The back button is
 * routed to the view model's GoBackAsync. Each message's web view collapses its message once it
 * has loaded and resized, after which the first message is reopened a single time. Expanding a
 * message measures its HTML height and resizes the layout. When the subject editor loads, focus
 * goes to the subject or the body editor.
 */
using CommunityToolkit.Maui.Core;
using CommunityToolkit.Maui.Views;
using ElvoRo.CustomControls;
using ElvoRo.Models;
using ElvoRo.Resources;
using ElvoRo.ViewModels;
using ElvoRo.Views;
using Microsoft.Extensions.Logging;

namespace ElvoRo.Views;

[QueryProperty(nameof(LastMessageId), "lastMessageId")]
[QueryProperty(nameof(Subject), "subject")]
public partial class PostfachSendMessagePage : BaseContentPage<PostfachSendMessageViewModel>
{
    /// <summary>
    /// Set on the first collapse of the first message, so it is reopened only once and later
    /// collapses by the user stay collapsed.
    /// </summary>
    private bool _isFirstMessageInitialized;

    public PostfachSendMessagePage()
    {
        InitializeComponent();
    }

    protected override bool OnBackButtonPressed()
    {
        Application.Current.Dispatcher.Dispatch(async () =>
        {
            await _viewModel.GoBackAsync();
        });

        // Returning true suppresses the default back navigation, leaving it to the view model.
        return true;
    }

    private async Task SetFocusAfterLodingAsync()
    {
        // Polls every 10 ms with no upper bound until the subject editor becomes visible before
        // requesting focus.
        while (!subjectEditor.IsVisible)
        {
            await Task.Delay(10);
        }

        Application.Current.Dispatcher.Dispatch(() =>
        {
            // When the subject cannot be edited, focus goes straight to the message body.
            if (_viewModel.IsSubjectEnabled)
            {
                subjectEditor.Focus();
            }
            else
            {
                editor.Focus();
            }
        });
    }

    public string LastMessageId
    {
        set
        {
            // Guid.Parse throws on text that is not a valid GUID.
            _viewModel.LastMessageId = Guid.Parse(value);
        }
    }

    public string Subject
    {
        set
        {
            _viewModel.Subject = value;
        }
    }

    private void TapGestureRecognizer_Tapped(object sender, TappedEventArgs e)
    {
        // Leaves focus with the history while it is focused, so a tap there does not move focus to
        // the body editor.
        if(messagesHistorie.IsFocused)
        {
            return;
        }

        editor.Focus();
    }

    private async void Expander_ExpandedChanged(object sender, ExpandedChangedEventArgs e)
    {
        Expander? expander = sender as Expander;
        ReadMessage? expandedChangeSender = expander.BindingContext as ReadMessage;

        if (e.IsExpanded == false)
        {
            // Collapse events also come from Webview_CustomLoadedAndResized, so this reopens the
            // first message after its web view has loaded.
            if(expandedChangeSender.IsFirstMessage && !expandedChangeSender.IsExpanded && !_isFirstMessageInitialized)
            {
                _isFirstMessageInitialized = true;
                expandedChangeSender.IsExpanded = true;
            }

            return;
        }

        try
        {
            StackLayout? contentLayout = expander.Content as StackLayout;
            CustomWebView? webView = contentLayout.Children[0] as CustomWebView;

            var actualHeight = await webView.GetHtmlContentHeightAsync();

            // Resizes only for a positive height that differs by more than 1; for example, Height
            // 300 with a measured 300.5 is left alone, while a measured 320 sets HeightRequest to
            // 320.
            if (actualHeight > 0 && Math.Abs(webView.Height - actualHeight) > 1)
            {
                webView.HeightRequest = actualHeight;
            }

            // Remeasures the content and relayouts the scroll view so the new height takes effect.
            expander.Content.InvalidateMeasure();
            scrollView.ForceLayout();

        }
        catch (Exception ex)
        {
            var logger = App.GetService<ILogger<App>>();
            logger?.LogError(ex, "Error in 'Expander_ExpandedChanged'.");
        }
    }

    private void CustomWebView_Loaded(object sender, EventArgs e)
    {
        try
        {
            var webview = sender as CustomWebView;
            // Adds one handler each time Loaded is raised.
            webview.CustomLoadedAndResized += Webview_CustomLoadedAndResized;
        }
        catch (Exception ex)
        {
            var logger = App.GetService<ILogger<App>>();
            logger?.LogError(ex, "Error in 'CustomWebView_Loaded'.");
        }
    }

    private void Webview_CustomLoadedAndResized(object sender, EventArgs e)
    {
        try
        {
            var webview = sender as CustomWebView;
            var message = webview.BindingContext as ReadMessage;
            // Collapses the message once its HTML has loaded and been resized.
            message.IsExpanded = false;
        }
        catch (Exception ex)
        {
            var logger = App.GetService<ILogger<App>>();
            logger?.LogError(ex, "Error in 'Webview_CustomLoadedAndResized'.");
        }
    }

    private void Editor_Focused(object sender, FocusEventArgs e)
    {
    }

    private void Editor_Unfocused(object sender, FocusEventArgs e)
    {
    }

    private async void subjectEditor_Loaded(object sender, EventArgs e)
    {
        await SetFocusAfterLodingAsync();
    }
}
