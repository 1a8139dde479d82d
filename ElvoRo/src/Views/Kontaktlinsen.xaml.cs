/*
 * Grid-based view whose children are declared in XAML compiled at build time.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

namespace ElvoRo.Views;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class Kontaktlinsen : Grid
{
	public Kontaktlinsen()
	{
		// Creates the XAML-declared children; named elements are unset before this call.
		InitializeComponent();
	}
}
