/*
 * Page whose constructor only loads its XAML markup; its base class is typed with
 * HoertrainingViewModel.
 */
using ElvoRo.ViewModels;

namespace ElvoRo.Views;

public partial class HoertrainingPage : BaseContentPage<HoertrainingViewModel>
{
    public HoertrainingPage()
    {
        // Builds the controls declared in the XAML.
        InitializeComponent();
    }
}
