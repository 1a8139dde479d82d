/*
 * Shell navigation maps the "doctorType" query value onto DoctorType, which hands it straight to
 * the page's view model.
 */
using ElvoRo.ViewModels;

namespace ElvoRo.Views;

[QueryProperty(nameof(DoctorType), "doctorType")]
public partial class MeinArztPage : BaseContentPage<MeinArztViewModel>
{
    public MeinArztPage()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Recibe el tipo directamente de Shell
    /// </summary>
    public string DoctorType
    {
        // There is no getter, so the page itself keeps no copy of the value.
        set
        {
            _viewModel.SetDoctorType(value);
        }
    }
}
