// Stand-in for the tab view ElvoRo's XAML takes from the toolkit namespace: a row of tab headers
// and the content of the selected tab.
using System.Collections;

namespace CommunityToolkit.Maui.Views;

public class TabView : VerticalStackLayout
{
    public static readonly BindableProperty ItemsSourceProperty =
        BindableProperty.Create(nameof(ItemsSource), typeof(IList), typeof(TabView), propertyChanged: (b, _, _) => ((TabView)b).Build());

    private readonly HorizontalStackLayout _headers = new();
    private readonly ContentView _content = new();

    public TabView()
    {
        Children.Add(_headers);
        Children.Add(_content);
    }

    public IList? ItemsSource
    {
        get => (IList?)GetValue(ItemsSourceProperty);
        set => SetValue(ItemsSourceProperty, value);
    }

    private IEnumerable<TabViewItem> Items => ItemsSource?.OfType<TabViewItem>() ?? [];

    protected override void OnBindingContextChanged()
    {
        base.OnBindingContextChanged();
        foreach (var item in Items)
        {
            SetInheritedBindingContext(item, BindingContext);
        }
    }

    private void Build()
    {
        _headers.Children.Clear();
        foreach (var item in Items)
        {
            SetInheritedBindingContext(item, BindingContext);
            var header = new Button();
            header.SetBinding(Button.TextProperty, new Binding(nameof(TabViewItem.Text), source: item));
            header.Clicked += (_, _) => Select(item);
            _headers.Children.Add(header);
            item.PropertyChanged += (_, e) =>
            {
                if (e.PropertyName == nameof(TabViewItem.IsSelected) && item.IsSelected)
                {
                    Select(item);
                }
            };
        }
        Select(Items.FirstOrDefault(x => x.IsSelected) ?? Items.FirstOrDefault());
    }

    private void Select(TabViewItem? selected)
    {
        foreach (var item in Items)
        {
            item.IsSelected = item == selected;
        }
        _content.Content = selected?.ContentTemplate?.CreateContent() as View;
    }
}

public class TabViewItem : BindableObject
{
    public static readonly BindableProperty TextProperty =
        BindableProperty.Create(nameof(Text), typeof(string), typeof(TabViewItem));

    public static readonly BindableProperty IsSelectedProperty =
        BindableProperty.Create(nameof(IsSelected), typeof(bool), typeof(TabViewItem), false, BindingMode.TwoWay);

    public static readonly BindableProperty HasUnderlineProperty =
        BindableProperty.Create(nameof(HasUnderline), typeof(bool), typeof(TabViewItem));

    public string? Text
    {
        get => (string?)GetValue(TextProperty);
        set => SetValue(TextProperty, value);
    }

    public bool IsSelected
    {
        get => (bool)GetValue(IsSelectedProperty);
        set => SetValue(IsSelectedProperty, value);
    }

    public bool HasUnderline
    {
        get => (bool)GetValue(HasUnderlineProperty);
        set => SetValue(HasUnderlineProperty, value);
    }

    public DataTemplate? ContentTemplate { get; set; }
}
