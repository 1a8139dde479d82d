/*
 * Page whose constructor only loads its XAML layout, with the base class typed to
 * RatgeberViewModel.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Controls.Shapes;
using Microsoft.Maui.Layouts;


namespace ElvoRo.Views
{
	public partial class RatgeberPage : BaseContentPage<ViewModels.RatgeberViewModel>
	{
		public RatgeberPage()
		{
			// Builds the controls declared in the page's XAML; named elements are unset until this
			// runs.
			InitializeComponent ();
		}

		
	}
}
