/*
 * Shows the GetDescription text of a bound enum value, with an empty string for null.
 */
using System;
using System.Globalization;
using ElvoRo.Utils;

namespace ElvoRo.Converter
{
    public class EnumDescriptionConverter : IValueConverter
    {
        public object Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
        {
            // The explicit cast throws InvalidCastException for a non-null value that is not an
            // enum.
            var myEnum = (Enum?)value;
            return (myEnum == null) ? string.Empty : myEnum.GetDescription();
        }

        public object ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
