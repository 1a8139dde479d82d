/*
 * Turns a bound Color into a seven-character hex string such as "#FF8800"; any other value shows
 * as black, and converting back throws.
 */
using System;
using System.Globalization;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace ElvoRo.Converter
{
    public class ColorToHexConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is Color color)
            {
                int i = color.ToArgbHex().IndexOf("#");
                // Keeps the "#" and the six characters after it.
                return color.ToArgbHex().Substring(i, 7);
            }
            return "#000000";
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
