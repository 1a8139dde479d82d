/*
 * Code-behind for a page that shows a message thread as expanders, each holding a web view.
 * Navigation query values set the view model's message id and its send-visibility flag. When an
 * expander opens, the HTML content height is read from its web view and applied as the height
 * request, then layout is redone. When a web view reports it has loaded and resized, its message
 * is collapsed. Handler errors are logged instead of rethrown.
 */
using CommunityToolkit.Maui.Core;
using CommunityToolkit.Maui.Views;
using ElvoRo.CustomControls;
using ElvoRo.Models;
using ElvoRo.ViewModels;
using Microsoft.Extensions.Logging;
using Microsoft.Maui.Controls.Xaml;

namespace ElvoRo.Views;

[QueryProperty("MessageId", "messageId")]
[QueryProperty("IsSendMessageVisible", "isSendMessageVisible")]
[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class PostfachReadMessagePage : BaseContentPage<PostfachReadMessageViewModel>
{
    public PostfachReadMessagePage()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Guid.Parse throws on a value that is not a GUID, so the query must carry a well-formed id.
    /// </summary>
    public string MessageId { set => _viewModel.MessageId = Guid.Parse(value); }
    public string IsSendMessageVisible
    {
        set
        {
            // A value other than "true" or "false" (case-insensitive) leaves the view model's flag
            // unchanged.
            if (bool.TryParse(value, out var result))
                _viewModel.IsSendMessageVisible = result;
        }
    }

    private async void Expander_ExpandedChanged(object sender, ExpandedChangedEventArgs e)
    {
        try
        {
            var expander = sender as Expander;
            // Only expanders bound to a ReadMessage are handled; any other binding context is
            // ignored.
            if (expander.BindingContext is not ReadMessage readMessage)
                return;

            // If expander was collapsed...
            if (!e.IsExpanded)
            {
                // ..and is the first message within a chat...
                if (readMessage.IsFirstMessage)
                {
                    // ..prevent collapsing the first expander.
                    if (!readMessage.IsExpanded)
                        readMessage.IsExpanded = true;
                }
                return;
            }

            // Get webview.
            var stack = expander.Content as StackLayout;
            // The web view must be the first child of the expander's StackLayout. Otherwise
            // webView is null, the height call throws, and the catch below logs it.
            var webView = stack.Children[0] as CustomWebView;

            // Get content height.
            var height = await webView.GetHtmlContentHeightAsync();

            // Only adjust height if diff between height and current height is greater than 1 point.
            if (height > 0 && Math.Abs(webView.Height - height) > 1)
                webView.HeightRequest = height;

            // Invalidate measure to trigger recalculation/re-render of layout and its content.
            expander.Content.InvalidateMeasure();

            // Force re-render.
            scrollView.ForceLayout();
        }
        catch (Exception ex)
        {
            // An async void handler has no caller to catch its exceptions, so they are logged
            // here.
            var logger = App.GetService<ILogger<App>>();
            logger?.LogError(ex, "Error in 'Expander_ExpandedChanged'.", Array.Empty<object>());
        }
    }

    private void CustomWebView_Loaded(object sender, EventArgs e)
    {
        try
        {
            // Attach event handler.
            var customWebView = sender as CustomWebView;
            // The web view raises this event later, and the handler below then collapses its
            // message.
            customWebView.CustomLoadedAndResized += Webview_CustomLoadedAndResized;
        }
        catch (Exception ex)
        {
            var logger = App.GetService<ILogger<App>>();
            logger?.LogError(ex, "Error in 'CustomWebView_Loaded'.", Array.Empty<object>());
        }
    }

    private void Webview_CustomLoadedAndResized(object sender, EventArgs e)
    {
        try
        {
            var customWebView = sender as CustomWebView;
            var readMessage = customWebView.BindingContext as ReadMessage;
            // If the binding context is not a ReadMessage, this throws and the error is logged
            // below.
            readMessage.IsExpanded = false;
        }
        catch (Exception ex)
        {
            var logger = App.GetService<ILogger<App>>();
            logger?.LogError(ex, "Error in 'Webview_CustomLoadedAndResized'.", Array.Empty<object>());
        }
    }
}
