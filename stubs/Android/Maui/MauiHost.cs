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
    using Microsoft.Extensions.DependencyInjection;
    using Microsoft.Maui.Controls;

    /// <summary>
    /// The Android application of a MAUI app; when Android creates it, it builds the app with
    /// CreateMauiApp and holds its services.
    /// </summary>
    public abstract class MauiApplication : Android.App.Application, IPlatformApplication
    {
        public static MauiApplication Current { get; private set; } = null!;

        public IServiceProvider Services { get; private set; } = null!;

        public IApplication Application { get; internal set; } = null!;

        public virtual void OnCreate()
        {
            Current = this;
            IPlatformApplication.Current = this;
            Services = CreateMauiApp().Services;
        }

        protected abstract MauiApp CreateMauiApp();
    }

    /// <summary>
    /// The Android activity that hosts a MAUI app's window: on create it makes the app from the
    /// services, gives it and its window a handler with the app's MauiContext and creates the
    /// window (the app starts); resuming resumes and activates the window.
    /// </summary>
    public class MauiAppCompatActivity : Activity
    {
        private IWindow? _window;

        protected override void OnCreate(Bundle? savedInstanceState)
        {
            var services = MauiApplication.Current.Services;
            var context = new MauiContext(services);
            var app = services.GetRequiredService<IApplication>();
            MauiApplication.Current.Application = app;
            ((Element)app).Handler = new StandInHandler(context);

            services.GetService<ILifecycleEventService>()?.InvokeEvents<AndroidLifecycle.OnCreate>(
                nameof(AndroidLifecycle.OnCreate), del => del(this, savedInstanceState));

            _window = app.CreateWindow(new ActivationState(context));
            ((Element)_window).Handler = new StandInHandler(context);
            _window.Created();
        }

        protected override void OnResume()
        {
            _window?.Resumed();
            _window?.Activated();
        }
    }

    /// <summary>
    /// The handler of an element that has no native view on the stand-in phone: it only carries
    /// the MauiContext, through which the app reaches its services.
    /// </summary>
    internal sealed class StandInHandler(IMauiContext context) : IElementHandler
    {
        public object? PlatformView => null;

        public IElement? VirtualView { get; private set; }

        public IMauiContext? MauiContext { get; private set; } = context;

        public void SetMauiContext(IMauiContext mauiContext) => MauiContext = mauiContext;

        public void SetVirtualView(IElement view) => VirtualView = view;

        public void UpdateValue(string property)
        {
        }

        public void Invoke(string command, object? args = null)
        {
        }

        public void DisconnectHandler() => VirtualView = null;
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
