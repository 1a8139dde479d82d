/*
 * Chooses a font family name from a bound bool: true gives the regular font, while false, null or
 * any non-bool value gives the bold one.
 */
using System.Globalization;

namespace ElvoRo.Converter;

public class MessageFontFamilyConverter : IValueConverter
{
    public object Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
    {
        if (value as bool? ?? false)
        {
            return "PoppinsRegularFont";
        }
        else
        {
            return "PoppinsBoldFont";
        }
    }

    public object ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture)
    {
        throw new NotImplementedException();
    }
}
