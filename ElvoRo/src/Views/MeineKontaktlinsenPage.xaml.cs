/*
 * Code-behind for a page that animates its scroll view to an expander's top whenever that expander
 * is expanded or collapsed.
 */
using CommunityToolkit.Maui.Core;
using CommunityToolkit.Maui.Views;
using ElvoRo.ViewModels;

namespace ElvoRo.Views;

public partial class MeineKontaktlinsenPage : BaseContentPage<MeineKontaktlinsenViewModel>
{
    public MeineKontaktlinsenPage()
    {
        InitializeComponent();
    }
    private async void ScrollToItem(double scrollY)
    {
        await scrollView.ScrollToAsync(0, scrollY, true);
    }
    private void Expander_ExpandedChanged(object sender, ExpandedChangedEventArgs e)
    {
        Expander expander = sender as Expander;
        // Y is the expander's offset within its parent, used directly as the vertical scroll
        // target.
        ScrollToItem(expander.Y);
    }
}
