/*
 * Builds in code, without XAML, the two item views of the message-reading page: an attachment row
 * and one collapsible message of a thread. Each method creates a fresh view tree every time it is
 * called and returns it as object. Both methods resolve colours, styles and converters by key,
 * first from the page's resources and then from the application's. Commands and event handlers are
 * wired to members of the page and its view model.
 */
using CommunityToolkit.Maui.Behaviors;
using CommunityToolkit.Maui.Views;
using ElvoRo.CustomControls;
using ElvoRo.Models;
using ElvoRo.ViewModels;
using Path = Microsoft.Maui.Controls.Shapes.Path;
using Shape = Microsoft.Maui.Controls.Shapes.Shape;

namespace ElvoRo.Views;

[QueryProperty(nameof(MessageId), "messageId")]
[QueryProperty(nameof(IsSendMessageVisible), "isSendMessageVisible")]
public partial class PostfachReadMessagePage : BaseContentPage<PostfachReadMessageViewModel>
{
    /// <summary>
    /// Builds one attachment row whose binding context is expected to expose Name. The row has a
    /// paperclip icon, the name, and an arrow in three proportional columns, with a thin separator
    /// in a second row.
    /// </summary>
    private object LoadDataTemplate()
    {
        // Page resources take priority over application resources. If there is no current
        // Application, the result is null. If both dictionaries are present but neither holds the
        // key, the application dictionary's indexer throws.
        object FindResource(string key) =>
            Resources.TryGetValue(key, out var value) ? value : Application.Current?.Resources[key];

        var grid = new Grid
        {
            RowSpacing = 0,
            RowDefinitions =
            {
                new RowDefinition
                {
                    Height = GridLength.Auto,
                },
                new RowDefinition
                {
                    Height = GridLength.Auto,
                },
            },
            ColumnDefinitions =
            {
                new ColumnDefinition
                {
                    // Star widths of 10, 70 and 20 are relative shares of the width. For example,
                    // in 300 units the columns get 30, 210 and 60.
                    Width = new GridLength(10, GridUnitType.Star),
                },
                new ColumnDefinition
                {
                    Width = new GridLength(70, GridUnitType.Star),
                },
                new ColumnDefinition
                {
                    Width = new GridLength(20, GridUnitType.Star),
                },
            },
        };
        grid.SetValue(VisualElement.BackgroundColorProperty, FindResource("BackgroundColorWhite"));
        CompressedLayout.SetIsHeadless(grid, true);

        var tapGestureRecognizer = new TapGestureRecognizer();
        // The command is found by walking up to the nearest ancestor whose BindingContext is a
        // PostfachReadMessageViewModel. The row's own context is the attachment, not the view
        // model.
        tapGestureRecognizer.SetBinding(
            TapGestureRecognizer.CommandProperty,
            new Binding(
                "OpenAttachment",
                source: new RelativeBindingSource(
                    RelativeBindingSourceMode.FindAncestorBindingContext,
                    typeof(PostfachReadMessageViewModel))));
        // The "." path passes the whole bound attachment to OpenAttachment as its parameter.
        tapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
        grid.GestureRecognizers.Add(tapGestureRecognizer);

        var iconTintColorBehavior = new IconTintColorBehavior();
        iconTintColorBehavior.SetValue(IconTintColorBehavior.TintColorProperty, FindResource("TextColor"));

        var image = new Image
        {
            Margin = new Thickness(10, 0, 0, 0),
            Aspect = Aspect.AspectFit,
            HeightRequest = 22,
            HorizontalOptions = LayoutOptions.Start,
            Source = ImageSource.FromFile("paperclip.png"),
            VerticalOptions = LayoutOptions.Center,
            WidthRequest = 30,
            Behaviors =
            {
                iconTintColorBehavior,
            },
        };
        // Grid.Add takes the column before the row, so this places the icon at column 0, row 0.
        grid.Add(image, 0, 0);

        var label = new Label
        {
            Margin = new Thickness(0, 15, 10, 10),
        };
        label.SetBinding(Label.TextProperty, new Binding(nameof(MessageAttachment.Name)));
        label.SetValue(Label.TextColorProperty, FindResource("TextColor"));
        grid.Add(label, 1, 0);

        var path = new Path
        {
            Margin = new Thickness(14),
            HeightRequest = 20,
            HorizontalOptions = LayoutOptions.End,
            Rotation = 270,
            WidthRequest = 20,
        };
        path.SetValue(Shape.FillProperty, FindResource("BackgroundColorGray"));
        // The shape's geometry comes from the arrowDown style. Rotation turns it 270 degrees
        // clockwise from that orientation.
        path.SetValue(VisualElement.StyleProperty, FindResource("arrowDown"));
        grid.Add(path, 2, 0);

        var boxView = new BoxView
        {
            HeightRequest = 0.4,
            HorizontalOptions = LayoutOptions.Fill,
            VerticalOptions = LayoutOptions.End,
        };
        boxView.SetValue(BoxView.ColorProperty, FindResource("Separator"));
        // The 0.4-high line sits at the bottom of row 1. Spanning all three columns makes it cross
        // the whole row.
        grid.Add(boxView, 0, 1);
        Grid.SetColumnSpan(boxView, 3);

        return grid;
    }

    /// <summary>
    /// Builds one message of the thread, its binding context a ReadMessage: an expander whose
    /// header shows the sender icon and date, and whose content stack holds the message's HTML in
    /// a web view as its first child (Expander_ExpandedChanged relies on that). The first message
    /// cannot be collapsed: its header is disabled and shows no arrow.
    /// </summary>
    private object CreateReadMessageTemplate()
    {
        // Same lookup order and failure behaviour as the helper in LoadDataTemplate.
        object FindResource(string key) =>
            Resources.TryGetValue(key, out var value) ? value : Application.Current?.Resources[key];

        // Fixed 30 and 15 columns hold the icon and the arrow, and the date takes all remaining
        // width.
        var header = new Grid
        {
            ColumnDefinitions = { new ColumnDefinition(30), new ColumnDefinition(GridLength.Star), new ColumnDefinition(15) },
            Margin = new Thickness(0),
            MinimumHeightRequest = 50,
            Padding = new Thickness(12, 4, 15, 0),
            VerticalOptions = LayoutOptions.FillAndExpand,
        };
        header.SetValue(VisualElement.BackgroundColorProperty, FindResource("BackgroundColorWhite"));
        // The converter is fetched and cast when the template is built. If the key resolves to
        // something that is not an IValueConverter, the cast throws here.
        header.SetBinding(IsEnabledProperty, new Binding(nameof(ReadMessage.IsFirstMessage), converter: (IValueConverter)FindResource("invertedBoolConverter")));

        var icon = new Image
        {
            HorizontalOptions = LayoutOptions.Center,
            HeightRequest = 25,
            Aspect = Aspect.AspectFit,
            VerticalOptions = LayoutOptions.Center,
            WidthRequest = 25,
        };
        icon.SetBinding(Image.SourceProperty, nameof(ReadMessage.IconMessage));
        // The tint is a fixed grey rather than a resource, so theme changes do not affect it.
        icon.Behaviors.Add(new IconTintColorBehavior { TintColor = Color.FromArgb("#666666") });
        header.Add(icon, 0, 0);

        var date = new Label
        {
            Margin = new Thickness(12, 0, 0, 0),
            FontFamily = "PoppinsRegularFont",
            FontSize = 12,
            HorizontalOptions = LayoutOptions.StartAndExpand,
            VerticalOptions = LayoutOptions.Center,
        };
        date.SetBinding(Label.TextProperty, new Binding(nameof(ReadMessage.CreatedAt), converter: (IValueConverter)FindResource("dateToLongStringTimeConverter")));
        date.SetValue(Label.TextColorProperty, FindResource("DarkTextColor"));
        header.Add(date, 1, 0);

        var arrow = new Path { HeightRequest = 15, VerticalOptions = LayoutOptions.Center, WidthRequest = 15 };
        arrow.SetValue(VisualElement.StyleProperty, FindResource("arrowDown"));
        arrow.SetBinding(IsVisibleProperty, new Binding(nameof(ReadMessage.IsFirstMessage), converter: (IValueConverter)FindResource("invertedBoolConverter")));
        // While IsExpanded is true the arrow is turned 180 degrees. When it becomes false, the
        // trigger withdraws its setter and the arrow returns to its unrotated state.
        var rotated = new DataTrigger(typeof(Path)) { Binding = new Binding(nameof(ReadMessage.IsExpanded)), Value = true };
        rotated.Setters.Add(new Setter { Property = RotationProperty, Value = 180d });
        arrow.Triggers.Add(rotated);
        header.Add(arrow, 2, 0);

        var webView = new CustomWebView
        {
            BackgroundColor = Colors.White,
            HorizontalOptions = LayoutOptions.FillAndExpand,
            MinimumHeightRequest = 50,
            MinimumWidthRequest = 100,
            VerticalOptions = LayoutOptions.Start,
        };
        var html = new HtmlWebViewSource();
        // The HTML source is bound to the message Content. It inherits the ReadMessage binding
        // context through the web view.
        html.SetBinding(HtmlWebViewSource.HtmlProperty, nameof(ReadMessage.Content));
        webView.Source = html;
        // A new handler subscription is made for every web view the template creates.
        webView.Loaded += CustomWebView_Loaded;

        var content = new StackLayout
        {
            Padding = new Thickness(12, 0, 12, 0),
            BackgroundColor = Colors.White,
            HorizontalOptions = LayoutOptions.FillAndExpand,
            VerticalOptions = LayoutOptions.Start,
        };
        // The web view must remain the first child of this stack. Anything else added to the stack
        // has to go after it.
        content.Children.Add(webView);

        var expander = new Expander
        {
            BackgroundColor = Colors.White,
            VerticalOptions = LayoutOptions.Start,
            Header = header,
            Content = content,
        };
        // Expanding or collapsing is driven by the message's IsExpanded. The same property also
        // drives the arrow trigger above, so the two stay in step.
        expander.SetBinding(Expander.IsExpandedProperty, nameof(ReadMessage.IsExpanded));
        expander.ExpandedChanged += Expander_ExpandedChanged;
        return expander;
    }
}
