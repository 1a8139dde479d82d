/*
 * Marks DateTime values as UTC without shifting their clock value, so a local 09:00 becomes 09:00
 * UTC.
 */
using System;

namespace ElvoRo.Database;

public static class FixDateTimeKindService
{
    public static DateTime TrySpecifyUtcKind(DateTime value)
    {
        return value.Kind == DateTimeKind.Utc ? value : DateTime.SpecifyKind(value, DateTimeKind.Utc);
    }

    public static DateTime? TrySpecifyUtcKind(DateTime? value)
    {
        if (!value.HasValue)
        {
            // Null passes through unchanged.
            return value;
        }

        return value.Value.Kind == DateTimeKind.Utc ? value : DateTime.SpecifyKind(value.Value, DateTimeKind.Utc);
    }

}
