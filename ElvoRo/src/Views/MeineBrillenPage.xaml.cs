/*
 * Whenever an expander on the page is toggled, scrolls the page's scroll view, animated, to that
 * expander's Y position.
 */
namespace ElvoRo.Views;
using ElvoRo.ViewModels;

public partial class MeineBrillenPage : BaseContentPage<MeineBrillenViewModel>
{
    public MeineBrillenPage()
    {
        InitializeComponent();
    }

    async void ScrollToItem(double scrollY)
    {
        await scrollView.ScrollToAsync(0, scrollY, true);
    }

    private void Expander_ExpandedChanged(object sender, CommunityToolkit.Maui.Core.ExpandedChangedEventArgs e)
    {
        var item = sender as CommunityToolkit.Maui.Views.Expander;
        // Runs on both expand and collapse, since e is never checked.
        ScrollToItem(item.Y);
    }
}
