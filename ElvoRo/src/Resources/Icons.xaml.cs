namespace ElvoRo.Resources;

/// <summary>
/// The app's icons drawn as paths; the shell and, through Styles.xaml, the pages use them.
/// </summary>
public partial class Icons : ResourceDictionary
{
    public Icons()
    {
        InitializeComponent();
    }
}
