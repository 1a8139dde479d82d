/*
 * Code-behind for a XAML page, typed with MeinProfilViewModel through its generic base page.
 */
namespace ElvoRo.Views;

using Microsoft.Maui.Controls;

using ElvoRo.ViewModels;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class MeinProfilPage : BaseContentPage<MeinProfilViewModel>
{
    public MeinProfilPage()
    {
        // Builds the XAML-defined controls; named elements stay unset until this runs.
        InitializeComponent();
    }
}
