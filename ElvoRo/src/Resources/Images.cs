namespace ElvoRo.Resources;

/// <summary>
/// File names of the app's images that XAML refers to through x:Static.
/// </summary>
public static class Images
{
    public const string BackgroundBoxShort = "background_box_short.png";
}
