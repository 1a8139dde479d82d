/*
 * Page that pairs its XAML layout with ImpressumViewModel through the generic base page.
 */
using ElvoRo.ViewModels;

namespace ElvoRo.Views;

public partial class ImpressumPage : BaseContentPage<ImpressumViewModel>
{
    public ImpressumPage()
    {
        InitializeComponent();
    }
}
