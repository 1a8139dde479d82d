/*
 * A WebView with an added bindable string Uri property, stored through UriProperty so bindings and
 * styles can set it.
 */
namespace ElvoRo.Utils;

public class HybridWebView : WebView
{
    public static readonly BindableProperty UriProperty =
        BindableProperty.Create(
            propertyName: nameof(Uri),
            returnType: typeof(string),
            declaringType: typeof(HybridWebView));

    public string Uri
    {
        get => (string)GetValue(UriProperty);
        set => SetValue(UriProperty, value);
    }
}
