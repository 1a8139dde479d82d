// Stand-in for Plugin.Firebase (push messages; not served here): the device's push token and the
// events for pushes the stand-in platform delivers, received in the app or tapped in the
// notification area.
using Android.App;
using Android.Content;
using Plugin.Firebase.CloudMessaging.EventArgs;

namespace Plugin.Firebase.CloudMessaging
{
    public interface IFirebaseCloudMessaging
    {
        event EventHandler<FCMTokenChangedEventArgs>? TokenChanged;

        event EventHandler<FCMNotificationReceivedEventArgs>? NotificationReceived;

        event EventHandler<FCMNotificationTappedEventArgs>? NotificationTapped;

        Task CheckIfValidAsync();

        Task<string> GetTokenAsync();
    }

    public static class CrossFirebaseCloudMessaging
    {
        private static readonly Lazy<FirebaseCloudMessagingImplementation> _current = new(() => new());

        public static bool IsSupported => true;

        public static IFirebaseCloudMessaging Current => _current.Value;

        internal static FirebaseCloudMessagingImplementation Implementation => _current.Value;
    }

    public sealed class FirebaseCloudMessagingImplementation : IFirebaseCloudMessaging
    {
        private string? _token;

        /// <summary>
        /// The notification channel pushes are shown on.
        /// </summary>
        public static string? ChannelId { get; set; }

        public event EventHandler<FCMTokenChangedEventArgs>? TokenChanged;

        public event EventHandler<FCMNotificationReceivedEventArgs>? NotificationReceived;

        public event EventHandler<FCMNotificationTappedEventArgs>? NotificationTapped;

        public Task CheckIfValidAsync() => Task.CompletedTask;

        /// <summary>
        /// The device gets its token on first request; TokenChanged tells the app about it.
        /// </summary>
        public Task<string> GetTokenAsync()
        {
            if (_token == null)
            {
                _token = Guid.NewGuid().ToString("N");
                TokenChanged?.Invoke(this, new FCMTokenChangedEventArgs(_token));
            }
            return Task.FromResult(_token);
        }

        /// <summary>
        /// A push that arrives while the app runs.
        /// </summary>
        public void OnMessageReceived(FCMNotification notification)
            => NotificationReceived?.Invoke(this, new FCMNotificationReceivedEventArgs(notification));

        /// <summary>
        /// An activity started or resumed by a tapped notification: its extras hold the push's
        /// title, body and data.
        /// </summary>
        public static void OnNewIntent(Intent intent)
        {
            if (intent.Extras is not { } extras || extras.GetString("title") is not { } title)
            {
                return;
            }

            var data = extras.KeySet().ToDictionary(k => k, k => extras.GetString(k) ?? string.Empty);
            var notification = new FCMNotification(title, extras.GetString("body"), data);
            CrossFirebaseCloudMessaging.Implementation.NotificationTapped?.Invoke(
                CrossFirebaseCloudMessaging.Implementation, new FCMNotificationTappedEventArgs(notification));
        }
    }
}

namespace Plugin.Firebase.CloudMessaging.EventArgs
{
    public sealed class FCMNotification(string? title, string? body, IDictionary<string, string> data)
    {
        public string? Title { get; } = title;

        public string? Body { get; } = body;

        public IDictionary<string, string> Data { get; } = data;
    }

    public sealed class FCMTokenChangedEventArgs(string token) : System.EventArgs
    {
        public string Token { get; } = token;
    }

    public sealed class FCMNotificationReceivedEventArgs(FCMNotification notification) : System.EventArgs
    {
        public FCMNotification Notification { get; } = notification;
    }

    public sealed class FCMNotificationTappedEventArgs(FCMNotification notification) : System.EventArgs
    {
        public FCMNotification Notification { get; } = notification;
    }
}

namespace Plugin.Firebase.Core.Platforms.Android
{
    public static class CrossFirebase
    {
        /// <summary>
        /// As Firebase does when the app starts, the device gets its push token (TokenChanged).
        /// </summary>
        public static void Initialize(Activity activity)
        {
            _ = Plugin.Firebase.CloudMessaging.CrossFirebaseCloudMessaging.Current.GetTokenAsync();
        }
    }
}
