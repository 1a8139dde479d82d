/*
 * Builds the shell's flyout header as a DataTemplate: a vertical stack holding an SVG logo, a PNG
 * logo, a welcome label and a colored divider, each bound to paths on the header's binding
 * context. Static resources such as the background color and the two byte-array converters are
 * fetched through FindStaticResource. That method searches the shell's own resources before the
 * application's and throws when neither has the key.
 */
using System.Collections.Generic;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace ElvoRo
{
    public partial class AppShell
    {
        private DataTemplate CreateFlyoutHeaderTemplate()
        {
            // The factory runs each time the template is inflated, so every header gets fresh
            // views and resources are looked up at that moment rather than at construction.
            return new DataTemplate(() =>
            {
                var header = new VerticalStackLayout
                {
                    VerticalOptions = LayoutOptions.StartAndExpand
                };
                header.SetBinding(View.MarginProperty, "MarginHeader");
                // A missing key throws KeyNotFoundException from inside the template factory, at
                // inflation time.
                header.SetValue(VisualElement.BackgroundColorProperty, FindStaticResource("BackgroundColorWhite"));
                header.SetBinding(VisualElement.MinimumHeightRequestProperty, "CustomizationService.FlyoutMenuHeaderHeight");

                var logoSvg = new Image
                {
                    Margin = new Thickness(10, 10, 30, 0),
                    Aspect = Aspect.AspectFit,
                    HeightRequest = 80,
                    HorizontalOptions = LayoutOptions.StartAndExpand
                };
                // Both logos sit in the same stack slot and only their visibility bindings decide
                // which shows; if both flags are true, both appear one above the other.
                logoSvg.SetBinding(VisualElement.IsVisibleProperty, "CustomizationService.IsFlyoutMenuLogoSvgVisible");
                // If the resource exists but is not an IValueConverter, this cast throws
                // InvalidCastException.
                logoSvg.SetBinding(Image.SourceProperty, new Binding("CustomizationService.FlyoutMenuLogoSvg",
                    converter: (IValueConverter)FindStaticResource("byteArrayToSvgConverter")));
                header.Children.Add(logoSvg);

                var logoPng = new Image
                {
                    StyleId = "flyoutMenuLogo",
                    Margin = new Thickness(10, 10, 30, 0),
                    Aspect = Aspect.AspectFit,
                    HeightRequest = 80,
                    HorizontalOptions = LayoutOptions.StartAndExpand
                };
                logoPng.SetBinding(VisualElement.IsVisibleProperty, "CustomizationService.IsFlyoutMenuLogoPngVisible");
                logoPng.SetBinding(Image.SourceProperty, new Binding("CustomizationService.FlyoutMenuLogoPng",
                    converter: (IValueConverter)FindStaticResource("byteArrayToImageSourceConverter")));
                header.Children.Add(logoPng);

                var welcome = new Label
                {
                    Margin = new Thickness(10, 10, 10, 0),
                    HeightRequest = 25,
                    TextColor = Colors.Black
                };
                welcome.SetBinding(Label.TextProperty, "Welcome");
                header.Children.Add(welcome);

                var divider = new BoxView
                {
                    HeightRequest = 5,
                    HorizontalOptions = LayoutOptions.Fill
                };
                divider.SetBinding(BoxView.ColorProperty, "CustomizationService.ButtonIconColor");
                header.Children.Add(divider);

                return header;
            });
        }

        private object FindStaticResource(string key)
        {
            // A key in the shell's resources wins over the same key in the application's
            // resources.
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;
            if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value))
                return value;
            throw new KeyNotFoundException($"Resource '{key}' not found.");
        }
    }
}
