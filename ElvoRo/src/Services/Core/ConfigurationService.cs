/*
 * Holds the app kind and Apple ID as process-wide settable values.
 */
using ElvoRo.Models;

namespace ElvoRo.Services.Core;

public static class ConfigurationService
{
    public static AppKind AppKind { get; set; }
    public static string? AppleId { get; set; }
}
