/*
 * Code-behind for a MAUI content view with build-time compiled XAML.
 */
using Microsoft.Maui.Controls.Xaml;

namespace ElvoRo.Views;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class PinInput : ContentView
{
    public PinInput()
	{
		// Loads the child controls declared in XAML.
		InitializeComponent();
	}
}
