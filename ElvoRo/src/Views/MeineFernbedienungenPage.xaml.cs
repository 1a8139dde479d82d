/*
 * Code-behind for a compiled XAML page with a generic base page.
 */
using Microsoft.Maui.Controls;
using ElvoRo.ViewModels; 

namespace ElvoRo.Views;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class MeineFernbedienungenPage : BaseContentPage<MeineFernbedienungenViewModel>
{
    public MeineFernbedienungenPage()
    {
        // Builds the controls declared in the page's XAML.
        InitializeComponent();
    }
}
