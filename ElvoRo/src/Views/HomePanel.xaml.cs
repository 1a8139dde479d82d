using System.Windows.Input;

namespace ElvoRo.Views;

/// <summary>
/// Tappable tile of the home page: a header image with two text lines. Used in HomePage.xaml as
/// &lt;views:HomePanel ClickCommand="..." Image="header_xyz.jpg" TextLine1="..." TextLine2="..."/&gt;.
/// </summary>
public partial class HomePanel : ContentView
{
    /// <summary>
    /// Executed when the tile is tapped, without a parameter.
    /// </summary>
    public static readonly BindableProperty ClickCommandProperty =
        BindableProperty.Create(nameof(ClickCommand), typeof(ICommand), typeof(HomePanel));

    /// <summary>
    /// Header image; in XAML a file name such as "header_brillen.jpg" is converted to an image
    /// source.
    /// </summary>
    public static readonly BindableProperty ImageProperty =
        BindableProperty.Create(nameof(Image), typeof(ImageSource), typeof(HomePanel));

    /// <summary>
    /// Smaller first line; hidden when empty.
    /// </summary>
    public static readonly BindableProperty TextLine1Property =
        BindableProperty.Create(nameof(TextLine1), typeof(string), typeof(HomePanel));

    /// <summary>
    /// Larger second line; hidden when empty.
    /// </summary>
    public static readonly BindableProperty TextLine2Property =
        BindableProperty.Create(nameof(TextLine2), typeof(string), typeof(HomePanel));

    public HomePanel()
    {
        InitializeComponent();
    }

    public ICommand ClickCommand
    {
        get => (ICommand)GetValue(ClickCommandProperty);
        set => SetValue(ClickCommandProperty, value);
    }

    public ImageSource Image
    {
        get => (ImageSource)GetValue(ImageProperty);
        set => SetValue(ImageProperty, value);
    }

    public string TextLine1
    {
        get => (string)GetValue(TextLine1Property);
        set => SetValue(TextLine1Property, value);
    }

    public string TextLine2
    {
        get => (string)GetValue(TextLine2Property);
        set => SetValue(TextLine2Property, value);
    }
}
