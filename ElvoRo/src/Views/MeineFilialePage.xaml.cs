/*
 * Page bound to MeineFilialeViewModel; opening or closing an expander animates its scroll view 100
 * units down from the current offset.
 */
using CommunityToolkit.Maui.Core;
using CommunityToolkit.Maui.Views;
using ElvoRo.Entities;
using ElvoRo.ViewModels;
using TalviRex.Contracts.Next.Dtos;
using Newtonsoft.Json;

namespace ElvoRo.Views;

public partial class MeineFilialePage : BaseContentPage<MeineFilialeViewModel>
{
    public MeineFilialePage()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Async void, so the synchronous event handler can start the animated scroll without awaiting
    /// it.
    /// </summary>
    private async void ScrollToItem(double scrollY)
    {
        await scrollView.ScrollToAsync(0, scrollY, true);
    }

    private void Expander_ExpandedChanged(object sender, ExpandedChangedEventArgs e)
    {
        ScrollToItem(scrollView.ScrollY + 100);
    }
}
