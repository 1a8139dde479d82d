/*
 * Grid-based view whose layout comes from XAML compiled at build time.
 */
using CommunityToolkit.Maui.Views;
using ElvoRo.Models;
using ElvoRo.Resources;
using Microsoft.Maui.Controls.Xaml;

namespace ElvoRo.Views;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class ThirdPartyLicense : Grid
{
    public ThirdPartyLicense()
    {
        // Builds the XAML-declared children; without this call the grid stays empty.
        InitializeComponent();
    }
}
