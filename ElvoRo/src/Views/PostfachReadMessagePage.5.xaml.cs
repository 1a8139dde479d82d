/*
 * Hosts a mailbox message page, filled from navigation query parameters, and runs a one-time
 * content-size pass per message on its web view. Expander and web-view Loaded events each store
 * their sender in shared fields, and the expander handler also stores the message; a shared helper
 * runs the pass only when both are set and the message's NormalizeContentHtml flag is still null.
 */
using CommunityToolkit.Maui.Views;
using ElvoRo.Models;
using ElvoRo.ViewModels;
using Microsoft.Maui.Controls.PlatformConfiguration;
using Microsoft.Maui.Controls.PlatformConfiguration.iOSSpecific;

namespace ElvoRo.Views;

[QueryProperty("MessageId", "messageId")]
[QueryProperty("IsSendMessageVisible", "isSendMessageVisible")]
public partial class PostfachReadMessagePage : BaseContentPage<PostfachReadMessageViewModel>
{
	public PostfachReadMessagePage(PostfachReadMessageViewModel viewModel) : base(viewModel)
	{
		InitializeComponent();

		On<iOS>().SetUseSafeArea(true);
	}

	private bool _isExpanded = false;

    private void Expander_ExpandedChanged(object sender, CommunityToolkit.Maui.Core.ExpandedChangedEventArgs e)
    {
        var expander = (Expander)sender;
		var item = (ReadMessage)expander.BindingContext;

        webViewContentSizeChangedEventSender = sender;
        webViewCurrentReadMessage = item;
        // Clearing the flag makes the helper below rerun the pass each time this message is
        // expanded or collapsed.
        item.NormalizeContentHtml = null;

        personaliseWebViewContentHtmlIfNecessary();

        if (_isExpanded == false)
            return;

		item.IsFirstMessage = true;
        var messagesCount = ViewModel?.Items.Count();

        foreach (var readMessage in ViewModel?.Items ?? [])
        {
            var canCollapseOtherMessages = (!readMessage.IsFirstMessage || messagesCount == 1) && readMessage != item;

			if (canCollapseOtherMessages)
				readMessage.IsExpanded = false;
        }

		_isExpanded = false;
    }

	ReadMessage? webViewCurrentReadMessage = null;
	object? webViewContentSizeChangedEventSender = null;

	private void CustomWebView_Loaded(object sender, EventArgs e)
	{
		// Only the sender is updated here, so the pass applies to whichever message the last
		// expander event stored.
		webViewContentSizeChangedEventSender = sender;

		personaliseWebViewContentHtmlIfNecessary();
	}

     private void personaliseWebViewContentHtmlIfNecessary()
    {
        if (webViewCurrentReadMessage != null && webViewContentSizeChangedEventSender != null &&
            webViewCurrentReadMessage.NormalizeContentHtml == null)
        {
            var webView = webViewContentSizeChangedEventSender as Microsoft.Maui.Controls.WebView;

            OnHybridWebViewContentSizeChanged(webView!);
            // Setting the flag to true stops later Loaded events from repeating the pass for the
            // same message.
            webViewCurrentReadMessage.NormalizeContentHtml = true;
        }
    }
}
