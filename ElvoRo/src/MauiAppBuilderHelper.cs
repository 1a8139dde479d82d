using EditionApp.FirebaseInitializer;
using CommunityToolkit.Maui;
using ElvoRo.CustomControls;
using ElvoRo.Interfaces;
using ElvoRo.Platforms.Android.Handlers;
using ElvoRo.Platforms.Android.Services;
using ElvoRo.Services.Core;
using Microsoft.Extensions.Logging;
using Microsoft.Maui.Handlers;
using Sentry;
using Sentry.Extensions.Logging;
using Sentry.Maui;
using SkiaSharp.Views.Maui.Controls.Hosting;
using ZXing.Net.Maui.Controls;

#if ANDROID
using Android.Content.Res;
using Android.Graphics;
#endif

namespace ElvoRo;

public static class MauiAppBuilderHelper
{
    public const string FilenamePoppinsRegular = "poppinsregular.ttf";
    public const string FilenamePoppinsSemibold = "poppinssemibold.ttf";
    public const string FilenamePoppinsBold = "poppinsbold.ttf";

    public static MauiAppBuilder CreateBuilder()
    {
        var builder = MauiApp.CreateBuilder();
        builder.UseMauiApp<App>();

        if (ShouldLogInCloud() == true)
        {
            builder.UseSentry(options =>
                {
                    options.Dsn =
                        "https://SENTRY_PUBLIC_KEY@sentry.example/SENTRY_PROJECT_ID";
                    bool shouldTrace = LoggingCacheService.GetShouldTrace();
                    options.MinimumEventLevel = LoggingCacheService.GetLogLevel(shouldTrace);
                    LoggingService.LogLevel = options.MinimumEventLevel;
                    if (shouldTrace == true)
                    {
                        options.Debug = shouldTrace;
                        options.DiagnosticLevel = SentryLevel.Debug;
                    }

                    options.TracesSampleRate = 1.0;
                    options.ProfilesSampleRate = 1.0;
                });
        }
        
        builder.UseMauiCommunityToolkit()
            .UseBarcodeReader()
            .UseSkiaSharp()
            .RegisterServices()
            .RegisterPlatformSpecificServices()
            .RegisterFirebaseServices()
            .RegisterHandlers()
            .ConfigureFonts(fonts =>
            {
                fonts.AddFont(FilenamePoppinsRegular, "PoppinsRegularFont");
                fonts.AddFont(FilenamePoppinsSemibold, "PoppinsBoldFont");
                fonts.AddFont(FilenamePoppinsBold, "PoppinsVeryBoldFont");
            });

        return builder;
    }

    public static bool ShouldLogInCloud()
    {
        return true;
    }

    static MauiAppBuilder RegisterPlatformSpecificServices(this MauiAppBuilder builder)
    {
        var services = builder.Services;

        services.AddSingleton<ICalendarService, CalendarService>();
        services.AddSingleton<IFernbedienungService, FernbedienungService>();

        return builder;
    }

    static MauiAppBuilder RegisterServices(this MauiAppBuilder builder)
    {
        App.SetupServices(builder.Services);

        return builder;
    }

    public static MauiAppBuilder RegisterHandlers(this MauiAppBuilder builder)
    {
        EditorHandler.Mapper.AppendToMapping("NoUnderline", (h, v) =>
        {
#if ANDROID
            h.PlatformView.BackgroundTintList = ColorStateList.ValueOf(Android.Graphics.Color.Transparent);
#endif
        });

        WebViewHandler.Mapper.AppendToMapping("MyCustomization", (handler, view) =>
        {
            try
            {
                if (view is CustomWebView)
                {
                    CustomWebView xamWebView = view as CustomWebView;
                    handler.PlatformView.SetWebViewClient(new XamWebViewClient(xamWebView));
                }
            }
            catch (Exception ex)
            {
                ILogger<App> logger = App.GetService<ILogger<App>>();
                logger?.LogError(ex, "Error at WebViewHandler");
            }
        });
        
        return builder;
    }
}
