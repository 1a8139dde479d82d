/*
 * Defines the inbox page, which takes its view model through the constructor and passes it to the
 * shared base page. It can also build, in code, a swipeable list cell for one inbox entry. Inside
 * the cell, data bindings are resolved against the entry, while the delete command is taken from
 * the list's view model. Colors, styles and converters are looked up by key, first in the page's
 * resources and then in the application's resources.
 */
namespace ElvoRo.Views;

using CommunityToolkit.Maui.Behaviors;
using ElvoRo.Entities;
using ElvoRo.ViewModels;

public partial class PostfachPage : BaseContentPage<PostfachViewModel>
{
    public PostfachPage(PostfachViewModel viewModel) : base(viewModel)
    {
        InitializeComponent();
    }

    private ViewCell CreateInboxItemCell()
    {
        var deleteIcon = new Microsoft.Maui.Controls.Shapes.Path();
        deleteIcon.SetValue(Microsoft.Maui.Controls.Shapes.Shape.FillProperty, FindResource("BackgroundDeleteColor"));
        deleteIcon.HeightRequest = 25;
        deleteIcon.Style = (Style)FindResource("treshold");
        deleteIcon.VerticalOptions = LayoutOptions.CenterAndExpand;
        deleteIcon.WidthRequest = 25;

        var deleteContent = new StackLayout();
        deleteContent.SetValue(VisualElement.BackgroundProperty, FindResource("BackgroundColorLightGray"));
        deleteContent.VerticalOptions = LayoutOptions.Fill;
        deleteContent.WidthRequest = 90;
        deleteContent.Children.Add(deleteIcon);

        var deleteItem = new SwipeItemView();
        // The cell's own BindingContext is the inbox entry, so the delete command is bound through
        // the list's BindingContext, which holds the page's view model.
        deleteItem.SetBinding(SwipeItemView.CommandProperty, new Binding("BindingContext.DeleteSelectedInBoxCommand", source: inboxListView));
        // Binds to this swipe item's own BindingContext, which is the entry the cell shows, so the
        // command receives that entry as its parameter.
        deleteItem.SetBinding(SwipeItemView.CommandParameterProperty, new Binding("BindingContext", source: RelativeBindingSource.Self));
        deleteItem.Content = deleteContent;

        var grid = new Grid
        {
            BackgroundColor = (Color)FindResource("BackgroundColorWhite"),
            RowSpacing = 0,
            RowDefinitions =
            {
                new RowDefinition(GridLength.Auto),
                new RowDefinition(GridLength.Star),
                new RowDefinition(new GridLength(1))
            },
            ColumnDefinitions =
            {
                new ColumnDefinition(new GridLength(70, GridUnitType.Star)),
                new ColumnDefinition(new GridLength(30, GridUnitType.Star))
            }
        };
        // Marks the grid as headless: it still lays out its children but gets no native view of
        // its own.
        CompressedLayout.SetIsHeadless(grid, true);

        var dateLabel = new Label
        {
            Padding = new Thickness(15, 6, 0, 0),
            FontSize = 12
        };
        dateLabel.SetBinding(Label.TextProperty, new Binding("CreatedAt", converter: (IValueConverter)FindResource("DateToLongStringTimeConverter")));
        dateLabel.TextColor = (Color)FindResource("LightTextColor");
        grid.Add(dateLabel, 0, 0);

        var infoLayout = new HorizontalStackLayout
        {
            HorizontalOptions = LayoutOptions.End
        };

        var attachmentIcon = new Image
        {
            Margin = new Thickness(9, 2, 0, 0),
            Aspect = Aspect.AspectFit,
            HeightRequest = 16,
            HorizontalOptions = LayoutOptions.Start,
            Source = ImageSource.FromFile("paperclip.png"),
            VerticalOptions = LayoutOptions.Center,
            WidthRequest = 20
        };
        // The paperclip is visible only while the entry's HasAttachment is true.
        attachmentIcon.SetBinding(VisualElement.IsVisibleProperty, new Binding("HasAttachment"));
        attachmentIcon.Behaviors.Add(new IconTintColorBehavior { TintColor = Color.FromRgb(0, 127, 197) });
        infoLayout.Children.Add(attachmentIcon);

        var messageTypeLabel = new Label
        {
            Padding = new Thickness(0, 6, 15, 0),
            FontSize = 12,
            HorizontalTextAlignment = TextAlignment.End
        };
        messageTypeLabel.SetBinding(Label.TextProperty, new Binding("MessageType"));
        messageTypeLabel.TextColor = (Color)FindResource("LightTextColor");
        infoLayout.Children.Add(messageTypeLabel);

        grid.Add(infoLayout, 1, 0);

        var subjectLabel = new Label
        {
            Padding = new Thickness(15, 0, 15, 0)
        };
        // The font family comes from IsRead through a converter, so read and unread entries can be
        // shown in different fonts.
        subjectLabel.SetBinding(Label.FontFamilyProperty, new Binding("IsRead", converter: (IValueConverter)FindResource("messageFontFamilyConverter")));
        subjectLabel.FontSize = 16;
        subjectLabel.SetBinding(Label.TextProperty, new Binding("Subject"));
        subjectLabel.TextColor = (Color)FindResource("DarkTextColor");
        grid.Add(subjectLabel, 0, 1);
        // Spanning both columns lets long subjects use the full width rather than only the 70*
        // column.
        Grid.SetColumnSpan(subjectLabel, 2);

        var separator = new BoxView
        {
            HeightRequest = 0.4,
            HorizontalOptions = LayoutOptions.Fill,
            VerticalOptions = LayoutOptions.End,
            Color = (Color)FindResource("Separator")
        };
        // Row 2 is fixed at one unit, and the separator is 0.4 tall and bottom-aligned within it.
        grid.Add(separator, 0, 2);
        Grid.SetColumnSpan(separator, 2);

        var content = new VerticalStackLayout
        {
            BackgroundColor = (Color)FindResource("BackgroundColorWhite")
        };
        content.Children.Add(grid);

        var swipeView = new SwipeView
        {
            RightItems = new SwipeItems { deleteItem },
            Content = content
        };

        return new ViewCell { View = swipeView };
    }

    /// <summary>
    /// A key found in the page's resources wins over the same key in the application's. The method
    /// returns null if neither has the key, or if there is no current application.
    /// </summary>
    private object FindResource(string key)
    {
        if (Resources.TryGetValue(key, out var value))
            return value;

        if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value))
            return value;

        return null;
    }
}
