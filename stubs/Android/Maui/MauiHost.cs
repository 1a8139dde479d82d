// Stand-in for MAUI's Android host (Microsoft.Maui on net10.0-android): the application and
// activity classes an Android MAUI app derives from, the Android members of MAUI's Platform class,
// Android lifecycle events and the web view's platform client.
using System.Runtime.CompilerServices;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Webkit;
using Microsoft.Maui.LifecycleEvents;

namespace Microsoft.Maui
{
    /// <summary>
    /// The Android application of a MAUI app; it builds the app with CreateMauiApp.
    /// </summary>
    public abstract class MauiApplication : Android.App.Application
    {
        protected abstract MauiApp CreateMauiApp();
    }

    /// <summary>
    /// The Android activity that hosts a MAUI app's window.
    /// </summary>
    public class MauiAppCompatActivity : Activity
    {
    }
}

namespace Microsoft.Maui.ApplicationModel
{
    public static class AndroidPlatform
    {
        extension(Platform)
        {
            /// <summary>
            /// The running Android application.
            /// </summary>
            public static Context AppContext => Android.App.Application.Context;

            public static void OnResume(Activity? activity = null)
            {
            }

            public static void OnNewIntent(Intent? intent)
            {
            }

            public static void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults)
            {
            }
        }
    }
}

namespace Microsoft.Maui.LifecycleEvents
{
    public static class AndroidLifecycle
    {
        public delegate void OnCreate(Activity activity, Bundle? savedInstanceState);
    }

    public interface IAndroidLifecycleBuilder : ILifecycleBuilder
    {
    }

    public static class AndroidLifecycleExtensions
    {
        public static ILifecycleBuilder AddAndroid(this ILifecycleBuilder builder, Action<IAndroidLifecycleBuilder> configureDelegate)
        {
            configureDelegate(new AndroidLifecycleBuilder(builder));
            return builder;
        }

        public static IAndroidLifecycleBuilder OnCreate(this IAndroidLifecycleBuilder builder, AndroidLifecycle.OnCreate del)
        {
            builder.AddEvent(nameof(AndroidLifecycle.OnCreate), del);
            return builder;
        }

        private sealed class AndroidLifecycleBuilder(ILifecycleBuilder builder) : IAndroidLifecycleBuilder
        {
            public void AddEvent<TDelegate>(string eventName, TDelegate action) where TDelegate : Delegate
                => builder.AddEvent(eventName, action);
        }
    }
}

namespace Microsoft.Maui.Handlers
{
    public static class AndroidWebViewExtensions
    {
        private static readonly ConditionalWeakTable<object, WebViewClient> _clients = new();

        /// <summary>
        /// Gives a handler's platform web view the client it reports page loads to.
        /// </summary>
        public static void SetWebViewClient(this object platformView, WebViewClient client)
            => _clients.AddOrUpdate(platformView, client);
    }
}
