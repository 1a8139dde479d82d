// Stand-in for Sentry.Maui (not served here): the app's Sentry options are handed on to Sentry's
// logging integration, whose reports are written to the app's cache folder instead of being sent.
using Microsoft.Extensions.Logging;
using Sentry;
using Sentry.Extensibility;
using Sentry.Extensions.Logging;
using Sentry.Protocol.Envelopes;

namespace Sentry.Maui
{
    public class SentryMauiOptions : SentryLoggingOptions
    {
    }

    /// <summary>
    /// Keeps each report as an envelope file under the app's cache folder ("sentry"), so nothing
    /// leaves the machine.
    /// </summary>
    internal sealed class LocalFolderTransport : ITransport
    {
        public async Task SendEnvelopeAsync(Envelope envelope, CancellationToken cancellationToken = default)
        {
            var folder = Path.Combine(FileSystem.Current.CacheDirectory, "sentry");
            Directory.CreateDirectory(folder);
            await using var file = File.Create(Path.Combine(folder, $"{DateTime.UtcNow:yyyyMMddHHmmssfff}-{Guid.NewGuid():N}.envelope"));
            await envelope.SerializeAsync(file, null, cancellationToken);
        }
    }
}

namespace Microsoft.Maui.Hosting
{
    using Sentry.Maui;

    public static class SentryMauiAppBuilderExtensions
    {
        public static MauiAppBuilder UseSentry(this MauiAppBuilder builder, Action<SentryMauiOptions> configureOptions)
        {
            var options = new SentryMauiOptions();
            configureOptions(options);

            builder.Logging.AddSentry(o =>
            {
                o.Dsn = options.Dsn;
                o.MinimumEventLevel = options.MinimumEventLevel;
                o.Debug = options.Debug;
                o.DiagnosticLevel = options.DiagnosticLevel;
                o.TracesSampleRate = options.TracesSampleRate;
                o.ProfilesSampleRate = options.ProfilesSampleRate;
                o.Transport = new LocalFolderTransport();
            });
            return builder;
        }
    }
}
