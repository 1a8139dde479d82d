using ElvoRo.ViewModels;

namespace ElvoRo.Views;

/// <summary>
/// Service plan page (Shell route "ServiceplanPage"): upcoming entries and history, each shown
/// through the Serviceplan view. Layout and bindings are in ServiceplanPage.xaml.
/// </summary>
public partial class ServiceplanPage : BaseContentPage<ServiceplanViewModel>
{
    public ServiceplanPage()
    {
        // Type argument is also declared in XAML via x:TypeArguments; both must match.
        InitializeComponent();
    }
}
