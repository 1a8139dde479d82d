/*
 * Code-behind for a MAUI Grid whose XAML is compiled at build time.
 */
namespace ElvoRo.Views;

[global::Microsoft.Maui.Controls.Xaml.XamlCompilation(global::Microsoft.Maui.Controls.Xaml.XamlCompilationOptions.Compile)]
public partial class Termin : global::Microsoft.Maui.Controls.Grid
{
    public Termin()
    {
        // Creates the XAML-declared content; named elements are usable only after this call.
        InitializeComponent();
    }
}
