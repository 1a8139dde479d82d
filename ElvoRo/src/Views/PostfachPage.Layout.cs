/*
 * Builds the mailbox page in code and wires its controls to PostfachViewModel through bindings.
 * Both message lists share one grid row, and their visibility bindings decide which one shows.
 * Tapping a row passes the tapped message to the matching read command.
 */
using Common.Interfaces;
using ElvoRo.Models;
using ElvoRo.ViewModels;
using Microsoft.Maui.Controls.Shapes;
using Application = Microsoft.Maui.Controls.Application;

namespace ElvoRo.Views;

public partial class PostfachPage : BaseContentPage<PostfachViewModel>
{
	private ListView inboxListView;
	private ListView sentListView;

	public PostfachPage()
	{
		InitializeComponent();
	}

	/// <summary>
	/// Builds the mailbox in code: the inbox and sent tabs, one list each (rows from
	/// CreateInboxItemCell; a tap opens the message, a swipe deletes it from its list) and the
	/// button for a new message.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.MemberNotNull(nameof(inboxListView), nameof(sentListView))]
	private void InitializeComponent()
	{
		this.SetBinding(TitleProperty, nameof(PostfachViewModel.Title));
		BackgroundColor = Color.FromArgb("#ECF0F1");
		SetValue(ControlTemplateProperty, FindResource("CustomPageTemplate"));
		Shell.SetFlyoutItemIsVisible(this, true);
		Shell.SetNavBarIsVisible(this, false);
		Shell.SetTabBarIsVisible(this, false);

		var inboxTab = new Button { Text = "Posteingang" };
		inboxTab.SetBinding(Button.CommandProperty, nameof(PostfachViewModel.TapInBoxCommand));
		inboxTab.SetBinding(Button.TextColorProperty, nameof(PostfachViewModel.InBoxTextColor));
		var sentTab = new Button { Text = "Gesendet" };
		sentTab.SetBinding(Button.CommandProperty, nameof(PostfachViewModel.TapSentCommand));
		sentTab.SetBinding(Button.TextColorProperty, nameof(PostfachViewModel.SentTextColor));
		var tabs = new Grid { ColumnDefinitions = { new ColumnDefinition(GridLength.Star), new ColumnDefinition(GridLength.Star) } };
		tabs.Add(inboxTab, 0, 0);
		tabs.Add(sentTab, 1, 0);

		inboxListView = CreateMessageList(nameof(PostfachViewModel.InBoxMessages), nameof(PostfachViewModel.IsInboxVisible), nameof(PostfachViewModel.DeleteSelectedInBoxCommand));
		inboxListView.ItemTapped += (_, e) => _viewModel.TapReadInBoxMessageCommand.Execute(e.Item);
		sentListView = CreateMessageList(nameof(PostfachViewModel.SentMessages), nameof(PostfachViewModel.IsSentVisible), nameof(PostfachViewModel.DeleteSelectedSentCommand));
		sentListView.ItemTapped += (_, e) => _viewModel.TapReadSentMessageCommand.Execute(e.Item);

		var newMessage = new Button { Text = ElvoRo.Resources.Labels.WriteNewMessage };
		newMessage.SetValue(StyleProperty, FindResource("LowerTextButton"));
		newMessage.SetBinding(Button.CommandProperty, nameof(PostfachViewModel.TapSendMessageCommand));
		newMessage.SetBinding(IsVisibleProperty, nameof(PostfachViewModel.IsSendMessageVisible));

		var layout = new Grid { RowDefinitions = { new RowDefinition(GridLength.Auto), new RowDefinition(GridLength.Star), new RowDefinition(GridLength.Auto) } };
		layout.Add(tabs, 0, 0);
		layout.Add(inboxListView, 0, 1);
		layout.Add(sentListView, 0, 1);
		layout.Add(newMessage, 0, 2);
		// Pulling the page down synchronises, as on the app's other pages.
		var refreshView = new RefreshView { Content = layout };
		refreshView.SetBinding(RefreshView.CommandProperty, nameof(PostfachViewModel.RefreshCommand));
		refreshView.SetBinding(RefreshView.IsRefreshingProperty, nameof(PostfachViewModel.IsRefreshing));
		Content = refreshView;
	}

	private ListView CreateMessageList(string itemsSource, string isVisible, string deleteCommand)
	{
		var list = new ListView { HasUnevenRows = true };
		// Each row's binding context is its message, so the delete binding uses the list as its
		// source to reach the page's view model. CreateInboxItemCell must return a SwipeView with
		// at least one SwipeItemView in RightItems, or the cast or First() throws.
		list.ItemTemplate = new DataTemplate(() =>
		{
			var cell = CreateInboxItemCell();
			// The row's swipe action deletes from the list it stands in.
			((SwipeView)cell.View).RightItems.OfType<SwipeItemView>().First()
				.SetBinding(SwipeItemView.CommandProperty, new Binding($"BindingContext.{deleteCommand}", source: list));
			return cell;
		});
		list.SetBinding(ItemsView<Cell>.ItemsSourceProperty, itemsSource);
		list.SetBinding(IsVisibleProperty, isVisible);
		return list;
	}
}
