namespace ElvoRo.Resources;

/// <summary>
/// Values XAML refers to through x:Static.
/// </summary>
public static class Constants
{
    /// <summary>
    /// The light grey of the app's page backgrounds.
    /// </summary>
    public static readonly Color BackgroundColor = Color.FromArgb("#ECF0F1");
}
