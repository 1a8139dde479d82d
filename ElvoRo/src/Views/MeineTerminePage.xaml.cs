/*
 * Page code-behind typed to MeineTermineViewModel through its generic base page.
 */
using ElvoRo.ViewModels;

namespace ElvoRo.Views;

public partial class MeineTerminePage : BaseContentPage<MeineTermineViewModel>
{
    public MeineTerminePage()
    {
        // Builds the controls declared in the matching XAML file.
        InitializeComponent();
    }
}
