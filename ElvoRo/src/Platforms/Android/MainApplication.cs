namespace ElvoRo.Platforms.Android;

/// <summary>
/// The app's Android application: Android creates it first, and it builds the MAUI app.
/// </summary>
public class MainApplication : MauiApplication
{
    protected override MauiApp CreateMauiApp() => MauiAppBuilderHelper.CreateBuilder().Build();
}
