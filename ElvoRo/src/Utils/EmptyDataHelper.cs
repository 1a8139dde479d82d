/*
 * Returns the value, or the localized unknown label when it is null, empty or whitespace.
 */
using ElvoRo.Resources;

namespace ElvoRo.Utils;
public static class EmptyDataHelper
{
    public static string GetValueOrUnknowValue(string? value)
    {
        return string.IsNullOrWhiteSpace(value) ? Labels.Unknow : value;
    }
}
