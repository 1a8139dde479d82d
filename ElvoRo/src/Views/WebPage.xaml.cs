/*
 * Web view page whose "url" and "pageTitle" navigation query values are written straight through
 * to its view model's Url and Title.
 */
using ElvoRo.Utils;
using ElvoRo.ViewModels;

namespace ElvoRo.Views;

[QueryProperty(nameof(Url), "url")]
[QueryProperty(nameof(PageTitle), "pageTitle")]
public partial class WebPage : BaseContentPage<WebViewModel>
{
    public WebPage()
    {
        InitializeComponent();
    }

    public string Url
    {
        set => _viewModel.Url = value;
    }

    public string PageTitle
    {
        set => _viewModel.Title = value;
    }
}
