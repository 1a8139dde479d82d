/*
 * Maps a numeric order status to a PNG icon file name; non-int values convert to null.
 */
using System.Globalization;
using Microsoft.Maui.Graphics;

namespace ElvoRo.Converter;

public class OrderStatusConverter : IValueConverter
{
    public object Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
    {
        if (value is not int statusValue)
        {
            return null;
        }

        // Concatenation treats a null name as empty, so a status without a case gives just ".png".
        return GetIconName(statusValue) + ".png";
    }

    private static string? GetIconName(int status)
    {
        // Only these three codes have icons, and they are matched as raw int values.
        switch (status)
        {
            case 59648:
                return "auftrag_bestellt";
            case 59649:
                return "auftrag_inbearbeitung";
            case 59650:
                return "auftrag_abholbereit";
            default:
                return null;
        }
    }
    
    public object ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture)
    {
        throw new NotImplementedException();
    }
}
