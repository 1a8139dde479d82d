/*
 * Scrolls the page's scroll view, with animation, to a point near an expander each time that
 * expander is expanded or collapsed.
 */
using CommunityToolkit.Maui.Core;
using CommunityToolkit.Maui.Views;
using ElvoRo.ViewModels;

namespace ElvoRo.Views;

public partial class MeineHoersystemePage : BaseContentPage<MeineHoersystemeViewModel>
{
    public MeineHoersystemePage()
    {
        InitializeComponent();
    }

    private async void ScrollToItem(double scrollY)
    {
        await scrollView.ScrollToAsync(0, scrollY, true);
    }

    private void Expander_ExpandedChanged(object sender, ExpandedChangedEventArgs e)
    {
        var expander = sender as Expander;
        // The target is 120 below the expander's Y, so an expander at Y 300 scrolls to 420.
        ScrollToItem(expander.Y + 120);
    }
}
