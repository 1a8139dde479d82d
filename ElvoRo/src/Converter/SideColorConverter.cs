/*
 * Picks a color resource for a product side: GetColorAsString maps the value to a resource key,
 * and Convert looks that key up in the running application's resources.
 */
using System.Globalization;
using Microsoft.Maui.Graphics;
using ElvoRo.Models;
using ElvoRo.Models.SubModels;

namespace ElvoRo.Converter
{
    public class SideColorConverter : IValueConverter
    {
        public static string GetColorAsString(object sideAsObject)
        {
            // ToString plus Enum.TryParse accepts a ProductSide, its name or its numeric text;
            // null becomes an empty string and fails the parse.
            var side = sideAsObject?.ToString() ?? string.Empty;
            var legacyColor = "TextColor";
            if (Enum.TryParse(side, out ProductSide productSide))
            {
                if (productSide == ProductSide.Left)
                {
                    return "TextColorBlue";
                }
                else if (productSide == ProductSide.Right)
                {
                    return "TextColorRed";
                }
            }

            // Unparsable input, and any side other than Left or Right, falls back to "TextColor".
            return legacyColor;
        }

        public object Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
        {
            var colorString = GetColorAsString(value);
            return Microsoft.Maui.Controls.Application.Current!.Resources[colorString];
        }

        public object ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
