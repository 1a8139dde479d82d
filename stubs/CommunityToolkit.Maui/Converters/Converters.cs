// Stand-in for CommunityToolkit.Maui (not served here): the value converters ElvoRo binds with.
using System.Globalization;

namespace CommunityToolkit.Maui.Converters;

/// <summary>
/// Turns true into false and back, both ways.
/// </summary>
public class InvertedBoolConverter : IValueConverter
{
    public object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
        => value is bool b ? !b : throw new ArgumentException("Value must be a bool", nameof(value));

    public object? ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture)
        => Convert(value, targetType, parameter, culture);
}

/// <summary>
/// True when the bound value equals the converter parameter. Usable as a markup extension:
/// {toolkit:IsEqualConverter}.
/// </summary>
public class IsEqualConverter : IValueConverter, IMarkupExtension<IValueConverter>
{
    public object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
        => Equals(value, parameter);

    public object? ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture)
        => throw new NotSupportedException();

    public IValueConverter ProvideValue(IServiceProvider serviceProvider) => this;

    object IMarkupExtension.ProvideValue(IServiceProvider serviceProvider) => this;
}

/// <summary>
/// Turns image bytes into an image source; null stays null.
/// </summary>
public class ByteArrayToImageSourceConverter : IValueConverter
{
    public object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
        => value switch
        {
            null => null,
            byte[] bytes => ImageSource.FromStream(() => new MemoryStream(bytes)),
            _ => throw new ArgumentException("Value must be a byte array", nameof(value)),
        };

    public object? ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture)
        => throw new NotSupportedException();
}
