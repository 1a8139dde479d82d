// Stand-in for CommunityToolkit.Maui (not served here): a header that shows or hides its content
// when tapped.
using CommunityToolkit.Maui.Core;

namespace CommunityToolkit.Maui.Views;

/// <summary>
/// The toolkit's Expander is a ContentView with Direction, Command and CommandParameter properties.
/// This stub is a vertical stack instead: it always puts the header above the content and runs no
/// command when the header is tapped.
/// </summary>
[ContentProperty(nameof(Content))]
public class Expander : VerticalStackLayout
{
    public static readonly BindableProperty HeaderProperty =
        BindableProperty.Create(nameof(Header), typeof(IView), typeof(Expander), propertyChanged: OnPartChanged);

    public static readonly BindableProperty ContentProperty =
        BindableProperty.Create(nameof(Content), typeof(IView), typeof(Expander), propertyChanged: OnPartChanged);

    public static readonly BindableProperty IsExpandedProperty =
        BindableProperty.Create(nameof(IsExpanded), typeof(bool), typeof(Expander), false, BindingMode.TwoWay, propertyChanged: OnIsExpandedChanged);

    private readonly TapGestureRecognizer _headerTap = new();

    public Expander()
    {
        Spacing = 0;
        _headerTap.Tapped += (_, _) => IsExpanded = !IsExpanded;
    }

    public event EventHandler<ExpandedChangedEventArgs>? ExpandedChanged;

    public IView? Header
    {
        get => (IView?)GetValue(HeaderProperty);
        set => SetValue(HeaderProperty, value);
    }

    public IView? Content
    {
        get => (IView?)GetValue(ContentProperty);
        set => SetValue(ContentProperty, value);
    }

    public bool IsExpanded
    {
        get => (bool)GetValue(IsExpandedProperty);
        set => SetValue(IsExpandedProperty, value);
    }

    private static void OnPartChanged(BindableObject bindable, object oldValue, object newValue)
    {
        var expander = (Expander)bindable;
        if (oldValue is View oldHeader)
        {
            oldHeader.GestureRecognizers.Remove(expander._headerTap);
        }

        expander.Children.Clear();
        if (expander.Header is View header)
        {
            if (!header.GestureRecognizers.Contains(expander._headerTap))
            {
                header.GestureRecognizers.Add(expander._headerTap);
            }
            expander.Children.Add(header);
        }
        if (expander.Content is View content)
        {
            content.IsVisible = expander.IsExpanded;
            expander.Children.Add(content);
        }
    }

    private static void OnIsExpandedChanged(BindableObject bindable, object oldValue, object newValue)
    {
        var expander = (Expander)bindable;
        if (expander.Content is View content)
        {
            content.IsVisible = (bool)newValue;
        }
        expander.ExpandedChanged?.Invoke(expander, new ExpandedChangedEventArgs((bool)newValue));
    }
}
