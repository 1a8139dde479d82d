/*
 * Page that receives the isRegistrationContext navigation query value and passes it on to its view
 * model as a boolean.
 */
using ElvoRo.ViewModels;

namespace ElvoRo.Views;

[QueryProperty(nameof(IsRegistrationContext), "isRegistrationContext")]
public partial class DatenschutzPage : BaseContentPage<DatenschutzViewModel>
{
    public DatenschutzPage()
    {
        this.InitializeComponent();
    }

    public string IsRegistrationContext
    {
        set
        {
            // Any value that does not parse as true, including null or "yes", sets the flag to
            // false.
            _viewModel.IsRegistrationContext = bool.TryParse(value, out var result) && result;
        }
    }
}
