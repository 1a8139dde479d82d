using CommunityToolkit.Maui.Behaviors;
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
    /// Builds the visual tree for one attachment row; its binding context is a MessageAttachment,
    /// so bindings without a source resolve against that attachment.
    /// </summary>
    private object LoadDataTemplate()
    {
        // Page resources take precedence over application resources; if neither holds the key, the
        // application dictionary indexer is reached and a missing key fails there.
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
                    // Star widths split the row 10:70:20, giving the icon, name and arrow 10%, 70%
                    // and 20% of the width.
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
        // Headless layout drops the grid's native view, so the background set above may not render
        // while this is enabled.
        CompressedLayout.SetIsHeadless(grid, true);

        var tapGestureRecognizer = new TapGestureRecognizer();
        // The row's own context is the attachment, so the command is looked up on the nearest
        // ancestor whose binding context is the page view model.
        tapGestureRecognizer.SetBinding(
            TapGestureRecognizer.CommandProperty,
            new Binding(
                "OpenAttachment",
                source: new RelativeBindingSource(
                    RelativeBindingSourceMode.FindAncestorBindingContext,
                    typeof(PostfachReadMessageViewModel))));
        // Passes the tapped attachment itself as the command parameter.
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
        // Rotating the down-arrow style by 270 degrees makes it point sideways as a disclosure
        // arrow.
        path.SetValue(VisualElement.StyleProperty, FindResource("arrowDown"));
        grid.Add(path, 2, 0);

        var boxView = new BoxView
        {
            HeightRequest = 0.4,
            HorizontalOptions = LayoutOptions.Fill,
            VerticalOptions = LayoutOptions.End,
        };
        boxView.SetValue(BoxView.ColorProperty, FindResource("Separator"));
        // The separator sits in its own second row and spans all three columns, so it runs under
        // the full row.
        grid.Add(boxView, 0, 1);
        Grid.SetColumnSpan(boxView, 3);

        return grid;
    }
}
