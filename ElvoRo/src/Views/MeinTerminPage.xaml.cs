/*
 * Receives an "appointmentId" navigation query value and hands it, parsed as a Guid, to the page's
 * view model.
 */
using ElvoRo.ViewModels;

namespace ElvoRo.Views;

[QueryProperty(nameof(AppointmentId), "appointmentId")]
public partial class MeinTerminPage : BaseContentPage<MeinTerminViewModel>
{
    public MeinTerminPage()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Guid.Parse throws on a value that is not a valid Guid.
    /// </summary>
    public string AppointmentId { set => _viewModel.AppointmentId = Guid.Parse(value); }
}
