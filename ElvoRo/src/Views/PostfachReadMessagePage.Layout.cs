/*
 * Builds the message page in code as a five-row grid: a header with back and delete, the subject,
 * attachments, a scrolling thread bound to ReadMessages, and a reply bar shown only while
 * IsSendMessageVisible is true.
 */
using CommunityToolkit.Maui.Behaviors;
using CommunityToolkit.Maui.Converters;
using ElvoRo.Converter;
using ElvoRo.Resources;
using ElvoRo.ViewModels;
using Microsoft.Maui.Controls.Shapes;

namespace ElvoRo.Views;

public partial class PostfachReadMessagePage : BaseContentPage<PostfachReadMessageViewModel>
{
    /// <summary>
    /// Set in InitializeComponent to the thread's scroll view, so other members can reach it later.
    /// </summary>
    private ScrollView scrollView;
    /// <summary>
    /// Holds the thread's stack layout, not a CollectionView.
    /// </summary>
    private VerticalStackLayout collectionView;

    [System.Diagnostics.CodeAnalysis.MemberNotNull("scrollView")]
    [System.Diagnostics.CodeAnalysis.MemberNotNull("collectionView")]
    private void InitializeComponent()
    {
        var pageResources = new ResourceDictionary();
        Resources = pageResources;
        pageResources.Add("dateToLongStringTimeConverter", new DateToLongStringTimeConverter());
        pageResources.Add("invertedBoolConverter", new InvertedBoolConverter());

        this.SetBinding(Page.TitleProperty, nameof(PostfachReadMessageViewModel.Title));
        Shell.SetFlyoutItemIsVisible(this, false);
        Shell.SetNavBarIsVisible(this, false);
        Shell.SetTabBarIsVisible(this, false);

        var contentGrid = new Grid { RowSpacing = 0d };
        contentGrid.RowDefinitions.Add(new RowDefinition(GridLength.Auto));
        contentGrid.RowDefinitions.Add(new RowDefinition(GridLength.Auto));
        contentGrid.RowDefinitions.Add(new RowDefinition(GridLength.Auto));
        contentGrid.RowDefinitions.Add(new RowDefinition(GridLength.Star));
        contentGrid.RowDefinitions.Add(new RowDefinition(GridLength.Auto));

        // Header: back, title, delete
        var mailHeader = new Grid
        {
            Margin = new Thickness(0d),
            Padding = new Thickness(15d, 0d, 15d, 0d),
            BackgroundColor = Colors.White,
            ColumnDefinitions = new ColumnDefinitionCollection(
                new ColumnDefinition(GridLength.Auto),
                new ColumnDefinition(GridLength.Star),
                new ColumnDefinition(GridLength.Auto)),
            HeightRequest = 56d
        };
        Grid.SetRow(mailHeader, 0);

        var chevronLeft = new Microsoft.Maui.Controls.Shapes.Path();
        Grid.SetColumn(chevronLeft, 0);
        chevronLeft.SetValue(Shape.FillProperty, FindStaticResource("TextColor"));
        chevronLeft.HeightRequest = 20d;
        chevronLeft.HorizontalOptions = LayoutOptions.Start;
        chevronLeft.SetValue(VisualElement.StyleProperty, FindStaticResource("cross"));
        chevronLeft.WidthRequest = 20d;
        var goBackTapGestureRecognizer = new TapGestureRecognizer();
        goBackTapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandProperty, nameof(PostfachReadMessageViewModel.GoBackCommand));
        chevronLeft.GestureRecognizers.Add(goBackTapGestureRecognizer);
        mailHeader.Children.Add(chevronLeft);

        var lblMessage = new Label
        {
            Margin = new Thickness(0d, 4d, 0d, 0d),
            FontFamily = "PoppinsBoldFont",
            FontSize = 20d,
            HeightRequest = 36d,
            HorizontalOptions = LayoutOptions.CenterAndExpand,
            Text = Labels.Message
        };
        Grid.SetColumn(lblMessage, 1);
        lblMessage.SetValue(Label.TextColorProperty, FindStaticResource("TextColor"));
        lblMessage.VerticalOptions = LayoutOptions.Center;
        mailHeader.Children.Add(lblMessage);

        var buttons = new VerticalStackLayout
        {
            Padding = new Thickness(10d, 13d, 0d, 13d),
            HorizontalOptions = LayoutOptions.EndAndExpand
        };
        Grid.SetColumn(buttons, 2);
        var deleteTapGestureRecognizer = new TapGestureRecognizer();
        deleteTapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandProperty, nameof(PostfachReadMessageViewModel.DeleteCommand));
        buttons.GestureRecognizers.Add(deleteTapGestureRecognizer);

        var deleteIcon = new Image
        {
            Margin = new Thickness(0d),
            Aspect = Aspect.AspectFit,
            HeightRequest = 30d,
            HorizontalOptions = LayoutOptions.EndAndExpand,
            Source = ImageSource.FromFile("postbox_delete.png"),
            VerticalOptions = LayoutOptions.Center,
            WidthRequest = 30d
        };
        deleteIcon.Behaviors.Add(new IconTintColorBehavior { TintColor = new Color(0.4f, 0.4f, 0.4f, 1f) });
        buttons.Children.Add(deleteIcon);
        mailHeader.Children.Add(buttons);
        contentGrid.Children.Add(mailHeader);

        // Subject
        var subjectLayout = new VerticalStackLayout();
        Grid.SetRow(subjectLayout, 1);

        var topLine = new BoxView();
        topLine.SetValue(VisualElement.StyleProperty, FindStaticResource("HorizontalLine"));
        subjectLayout.Children.Add(topLine);

        var emailSubject = new Label { Padding = new Thickness(15d, 10d, 15d, 10d) };
        emailSubject.SetValue(VisualElement.StyleProperty, FindStaticResource("LabelHeader"));
        emailSubject.SetBinding(Label.TextProperty, nameof(PostfachReadMessageViewModel.Subject));
        subjectLayout.Children.Add(emailSubject);

        var bottomLine = new BoxView();
        bottomLine.SetValue(VisualElement.StyleProperty, FindStaticResource("HorizontalLine"));
        subjectLayout.Children.Add(bottomLine);
        contentGrid.Children.Add(subjectLayout);

        // Attachments
        var attachmentsLayout = new VerticalStackLayout();
        Grid.SetRow(attachmentsLayout, 2);
        attachmentsLayout.SetValue(VisualElement.BackgroundColorProperty, FindStaticResource("BackgroundColorWhite"));

        var attachmentCollectionView = new CollectionView();
        attachmentCollectionView.SetBinding(ItemsView.ItemsSourceProperty, nameof(PostfachReadMessageViewModel.MessageAttachments));
        attachmentCollectionView.ItemTemplate = new DataTemplate(LoadDataTemplate);
        attachmentsLayout.Children.Add(attachmentCollectionView);
        contentGrid.Children.Add(attachmentsLayout);

        // Message thread
        var messagesScrollView = new ScrollView();
        Grid.SetRow(messagesScrollView, 3);

        var messagesLayout = new VerticalStackLayout
        {
            Margin = new Thickness(0d),
            BackgroundColor = Colors.White
        };
        messagesLayout.SetBinding(BindableLayout.ItemsSourceProperty, nameof(PostfachReadMessageViewModel.ReadMessages));
        messagesLayout.VerticalOptions = LayoutOptions.Start;
        BindableLayout.SetItemTemplate(messagesLayout, new DataTemplate(CreateReadMessageTemplate));
        messagesScrollView.Content = messagesLayout;
        contentGrid.Children.Add(messagesScrollView);

        scrollView = messagesScrollView;
        collectionView = messagesLayout;

        // Reply
        var form = new VerticalStackLayout
        {
            BackgroundColor = Colors.White,
            HeightRequest = 70d
        };
        Grid.SetRow(form, 4);
        form.SetBinding(VisualElement.IsVisibleProperty, nameof(PostfachReadMessageViewModel.IsSendMessageVisible));

        var line = new BoxView();
        line.SetValue(VisualElement.StyleProperty, FindStaticResource("HorizontalLine"));
        form.Children.Add(line);

        var replyGrid = new Grid
        {
            BackgroundColor = Colors.White,
            ColumnDefinitions = new ColumnDefinitionCollection(
                new ColumnDefinition(GridLength.Auto),
                new ColumnDefinition(GridLength.Star),
                new ColumnDefinition(GridLength.Auto))
        };
        var sendMessageTapGestureRecognizer = new TapGestureRecognizer();
        sendMessageTapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandProperty, nameof(PostfachReadMessageViewModel.SendMessageCommand));
        replyGrid.GestureRecognizers.Add(sendMessageTapGestureRecognizer);

        var sendIcon = new Image
        {
            Margin = new Thickness(15d, 10d, 10d, 10d),
            Aspect = Aspect.AspectFit,
            HeightRequest = 30d,
            HorizontalOptions = LayoutOptions.Center,
            Source = ImageSource.FromFile("mail.png"),
            VerticalOptions = LayoutOptions.Center,
            WidthRequest = 30d
        };
        Grid.SetColumn(sendIcon, 0);
        sendIcon.Behaviors.Add(new IconTintColorBehavior { TintColor = new Color(0.4f, 0.4f, 0.4f, 1f) });
        replyGrid.Children.Add(sendIcon);

        var lblSend = new Label
        {
            Margin = new Thickness(10d, 4d, 0d, 0d),
            FontFamily = "PoppinsBoldFont",
            FontSize = 17d,
            HorizontalOptions = LayoutOptions.StartAndExpand,
            Text = Labels.ReplyMessage
        };
        Grid.SetColumn(lblSend, 1);
        lblSend.SetValue(Label.TextColorProperty, FindStaticResource("DarkTextColor"));
        lblSend.VerticalOptions = LayoutOptions.Center;
        replyGrid.Children.Add(lblSend);

        var plusIcon = new Microsoft.Maui.Controls.Shapes.Path();
        Grid.SetColumn(plusIcon, 2);
        plusIcon.Margin = new Thickness(20d);
        plusIcon.SetValue(Shape.FillProperty, FindStaticResource("BackgroundColorGray"));
        plusIcon.HeightRequest = 20d;
        plusIcon.HorizontalOptions = LayoutOptions.End;
        plusIcon.SetValue(VisualElement.StyleProperty, FindStaticResource("plus"));
        plusIcon.WidthRequest = 20d;
        replyGrid.Children.Add(plusIcon);

        form.Children.Add(replyGrid);
        contentGrid.Children.Add(form);

        Content = contentGrid;
    }

    private object FindStaticResource(string key)
    {
        // Looks in the page's own dictionary first, then in the application's; a key missing from
        // both makes the indexer throw.
        if (Resources.TryGetValue(key, out var value))
            return value;
        return Application.Current!.Resources[key];
    }
}
