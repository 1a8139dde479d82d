/*
 * Keeps a small record for logging (customer id, device id and a trace flag) in a JSON file in the
 * documents folder, so the ids can be attached to log events. The record is loaded once into a
 * static field. Each setter compares the new value with the cached one and rewrites the whole file
 * only on a change. The trace flag is one-shot: GetShouldTrace consumes it, and GetLogLevel turns
 * the result into Trace or Error.
 */
using TalviRex.Helpers.Services;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;

namespace ElvoRo.Services.Core
{
    public static class LoggingCacheService
    {
        private static readonly string _personalFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
        private static readonly string _loggingCachePath = Path.Combine(_personalFolderPath, "LoggingCache.txt");
        /// <summary>
        /// Loaded once when the type is first used. A missing, empty or corrupt file yields
        /// default values.
        /// </summary>
        private static readonly LoggingCacheData _loggingCacheData = TryGetDataFromFile();

        /// <summary>
        /// Any read or deserialization exception is swallowed, and a null result, such as a file
        /// containing only null, is replaced, so _loggingCacheData is never null and the setters
        /// can use it directly.
        /// </summary>
        private static LoggingCacheData TryGetDataFromFile()
        {
            if (File.Exists(_loggingCachePath))
            {
                try
                {
                    var serializationService = new SerializationService();

                    return serializationService.Deserialize<LoggingCacheData>(File.ReadAllText(_loggingCachePath))
                        ?? new LoggingCacheData();
                }
                catch (Exception)
                {
                    return new LoggingCacheData();
                }
            }

            return new LoggingCacheData();
        }

        public static void SaveDataToFile()
        {
            // File.WriteAllText does not create folders, so the documents folder is created first.
            // Write errors are not caught here and reach whoever called the setter.
            if (!Directory.Exists(_personalFolderPath))
            {
                Directory.CreateDirectory(_personalFolderPath);
            }

            // The whole record is rewritten each time, so all three fields are always saved
            // together.
            File.WriteAllText(_loggingCachePath, JsonConvert.SerializeObject(_loggingCacheData, Formatting.Indented));
        }

        public static void SetCustomerId(Guid customerId)
        {
            // An unchanged value returns early, so repeated calls with the same id cause no file
            // write.
            if (_loggingCacheData.CustomerId == customerId)
            {
                return;
            }

            _loggingCacheData.CustomerId = customerId;

            SaveDataToFile();
        }

        public static void SetDeviceId(Guid deviceId)
        {
            if (_loggingCacheData.DeviceId == deviceId)
            {
                return;
            }

            _loggingCacheData.DeviceId = deviceId;

            SaveDataToFile();
        }

        public static void SetShouldTrace(bool shouldTrace)
        {
            if (_loggingCacheData.ShouldTrace == shouldTrace)
            {
                return;
            }

            _loggingCacheData.ShouldTrace = shouldTrace;

            SaveDataToFile();
        }

        public static string GetCustomerIdAsString() => _loggingCacheData.CustomerId.ToString();

        public static string GetDeviceIdAsString() => _loggingCacheData.DeviceId.ToString();

        /// <summary>
        /// Reading consumes the flag: a stored true is returned once, then reset to false and
        /// saved, so the next call returns false unless SetShouldTrace(true) runs again.
        /// </summary>
        public static bool GetShouldTrace()
        {
            if (_loggingCacheData.ShouldTrace)
            {
                SetShouldTrace(false);

                return true;
            }
            
            return false;
        }

        public static LogLevel GetLogLevel(bool shouldTrace)
        {
            // For example, passing in a GetShouldTrace result gives Trace on the one call where it
            // returned true and Error on every other call.
            return shouldTrace
                ? LogLevel.Trace
                : LogLevel.Error;
        }

        private class LoggingCacheData
        {
            public Guid CustomerId { get; set; }
            
            public Guid DeviceId { get; set; }
            
            public bool ShouldTrace { get; set; }
        }
    }
}
