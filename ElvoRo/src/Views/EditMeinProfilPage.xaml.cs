/*
 * Code-behind for a MAUI page whose base is BaseContentPage typed with EditMeinProfilViewModel; it
 * only loads its XAML layout.
 */
using CommunityToolkit.Maui.Behaviors;
using ElvoRo.CustomControls;
using ElvoRo.Resources;
using ElvoRo.ViewModels;
using Microsoft.Maui.Controls.Internals;

namespace ElvoRo.Views;
public partial class EditMeinProfilPage : BaseContentPage<EditMeinProfilViewModel>
{
	public EditMeinProfilPage()
	{
		// Builds the controls declared in the page's XAML; without this call the page shows
		// nothing.
		InitializeComponent();
	}
}
