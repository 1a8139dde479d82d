/*
 * Page code-behind that ties the generic base page to SettingsViewModel.
 */
using ElvoRo.ViewModels;

namespace ElvoRo.Views;

public partial class SettingsPage : BaseContentPage<SettingsViewModel>
{
    /// <summary>
    /// Builds the page from its paired XAML markup.
    /// </summary>
    public SettingsPage()
        => InitializeComponent();
}
