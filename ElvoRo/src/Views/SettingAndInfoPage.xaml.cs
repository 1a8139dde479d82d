/*
 * Code-behind for a page typed by SettingAndInfoViewModel that only builds its XAML-declared
 * controls.
 */
using ElvoRo.ViewModels;

namespace ElvoRo.Views;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class SettingAndInfoPage : BaseContentPage<SettingAndInfoViewModel>
{
    public SettingAndInfoPage()
    {
        // Creates the controls from the compiled XAML, so they exist before any use.
        InitializeComponent();
    }
}
