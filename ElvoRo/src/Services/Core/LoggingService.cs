/*
 * Implements ILogger by forwarding entries to Sentry: an entry with an exception goes through
 * CaptureException, and any other entry goes through CaptureMessage at a mapped Sentry level.
 * Constructing an instance tags the Sentry scope with the device id, a session Guid, the customer
 * id from LoggingCacheService, and the edition from ConfigurationService. The threshold LogLevel
 * and the enabled flag are static and shared by every instance. A failure during setup or capture
 * turns logging off rather than throwing.
 */
using ElvoRo.Interfaces;
using Microsoft.Extensions.Logging;
using Sentry;

namespace ElvoRo.Services.Core
{
    /// <summary>
    /// Lets a dependency container supply ILogger&lt;T&gt;; all of its behaviour comes from the
    /// base class.
    /// </summary>
    public class LoggingService<TCategoryName> : LoggingService, ILogger<TCategoryName>;

    public class LoggingService : ILogger, ILoggingService
    {
        /// <summary>
        /// Shared threshold for every instance. With the default of Error, Warning and lower levels
        /// are dropped, while Error and Critical pass.
        /// </summary>
        public static LogLevel LogLevel { get; set; } = LogLevel.Error;

        /// <summary>
        /// Because it is static, one failed setup or capture turns logging off for every instance
        /// until a later construction succeeds.
        /// </summary>
        private static bool _isEnabled;

        public LoggingService()
        {
            Initialize();
        }

        private static void Initialize()
        {
            try
            {
                // This runs on every construction, so each new instance sets a fresh Session tag
                // on the shared scope.
                SentrySdk.ConfigureScope(scope =>
                {
                    scope.SetTags(
                    [
                        new KeyValuePair<string, string>("DeviceId", LoggingCacheService.GetDeviceIdAsString()),
                        new KeyValuePair<string, string>("Session", Guid.NewGuid().ToString()),
                        new KeyValuePair<string, string>("CustomerId", LoggingCacheService.GetCustomerIdAsString()),
                        new KeyValuePair<string, string>("Edition", ConfigurationService.AppKind.ToString())
                    ]);
                });
                
                _isEnabled = true;
            }
            catch
            {
                _isEnabled = false;
            }
        }

        public void Log<TState>(LogLevel logLevel, EventId eventId, TState state, Exception exception, Func<TState, Exception, string> formatter)
        {
            try
            {
                if (!IsEnabled(logLevel))
                {
                    return;
                }
                
                // When there is an exception, only the exception is sent; the formatted message
                // and the level are not passed to Sentry.
                if (exception != null)
                {
                    SentrySdk.CaptureException(exception);
                }
                else
                {
                    SentrySdk.CaptureMessage(formatter(state, exception), ConvertToSentryLogLevel(logLevel));
                }
            }
            catch
            {
                // A failing Sentry call disables all logging instead of throwing into the caller.
                _isEnabled = false;
            }
        }

        private static SentryLevel ConvertToSentryLogLevel(LogLevel logLevel)
        {
            switch (logLevel)
            {
                // Trace and Debug both become Debug, Critical becomes Fatal, and any other value
                // such as None falls back to Info.
                case LogLevel.Trace:
                case LogLevel.Debug:
                    return SentryLevel.Debug;
                case LogLevel.Information:
                    return SentryLevel.Info;
                case LogLevel.Warning:
                    return SentryLevel.Warning;
                case LogLevel.Error:
                    return SentryLevel.Error;
                case LogLevel.Critical:
                    return SentryLevel.Fatal;
                default:
                    return SentryLevel.Info;
            }
        }

        public bool IsEnabled(LogLevel logLevel)
        {
            return _isEnabled && logLevel >= LogLevel;
        }

        public IDisposable BeginScope<TState>(TState state)
        {
            // Scopes are not supported; callers get null.
            return null;
        }

        public void GenerateCrach()
        {
            // Thrown unconditionally and not caught, unlike in GenerateException.
            throw new Exception("Test Crash");
        }

        public void GenerateException()
        {
            try
            {
                throw new Exception("Test");
            }
            catch (Exception ex)
            {
                // Passes through the LogError extension into Log at Error level, where the
                // non-null exception is sent with CaptureException.
                this.LogError(ex, "Fehler in SettingAndInfoPage zum Test");
            }
        }
    }
}
