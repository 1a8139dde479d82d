using Microsoft.Maui.Controls;

namespace ElvoRo.Views;

[QueryProperty(nameof(AppointmentId), "appointmentId")]
public partial class MeinTerminPage : BaseContentPage<ViewModels.MeinTerminViewModel>
{
}
