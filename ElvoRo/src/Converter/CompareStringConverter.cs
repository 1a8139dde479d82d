/*
 * Multi-value converter that yields EqualObject when every bound value matches the first as a
 * string, and NotEqualObject otherwise; the non-generic subclass fixes the result type to Object.
 */
using System.Globalization;

namespace ElvoRo.Converter;

public class CompareStringConverter : CompareStringConverter<Object>
{
}

public class CompareStringConverter<TObject> : IMultiValueConverter
{
    public TObject? EqualObject { get; set; }
    public TObject? NotEqualObject { get; set; }

    public Object? Convert(Object?[]? values, Type? targetType, Object? parameter, CultureInfo? culture)
    {
        if (values == null)
            return NormalizeReturnValue(NotEqualObject);

        var dataFlag = false;
        string? referenceString = null;
        foreach (var value in values)
        {
            // Non-string values turn into null here, so two non-strings, or a null and a
            // non-string, count as equal.
            var curString = value as string;
            if (!dataFlag)
            {
                referenceString = curString;
                dataFlag = true;
                continue;
            }

            if (string.Compare(curString, referenceString) != 0)
            {
                return NormalizeReturnValue(NotEqualObject);
            }
        }

        // An empty array or a single value also ends here, since nothing can differ from the
        // reference.
        return NormalizeReturnValue(EqualObject);
    }

    public Object?[]? ConvertBack(Object? value, Type?[]? targetTypes, Object? parameter, CultureInfo? culture)
    {
        throw new NotImplementedException();
    }

    /// <summary>
    /// Lets XAML set the results as the strings "true" or "false" and still get booleans back; for
    /// example, an EqualObject of "true" returns bool true.
    /// </summary>
    private static object? NormalizeReturnValue(TObject? value)
    {
        if (value as string == "true")
            return true;
        if (value as string == "false")
            return false;
        return value;
    }
}
