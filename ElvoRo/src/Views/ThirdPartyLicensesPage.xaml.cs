/*
 * Code-behind page whose constructor just builds the layout declared in its XAML.
 */
namespace ElvoRo.Views;

public partial class ThirdPartyLicensesPage : BaseContentPage<ViewModels.ThirdPartyLicensesViewModel>
{
    public ThirdPartyLicensesPage()
    {
        InitializeComponent();
    }
}
