using Common.Interfaces;
using ElvoRo.Helpers;
using ElvoRo.Models;
using ElvoRo.Resources.Strings;
using ElvoRo.Themes;
using ElvoRo.ViewModels;
using ElvoRo.Views.Controls;
using Microsoft.Maui.Controls.Shapes;
using Application = Microsoft.Maui.Controls.Application;
using Attachment = ElvoRo.Models.Attachment;
using DrawerState = ElvoRo.Views.Controls.DrawerState;

namespace ElvoRo.Views;

public partial class PostfachPage : BaseContentPage<PostfachViewModel>
{
	/// <summary>
	/// Page behaviour lives in the XAML and in PostfachViewModel, which BaseContentPage's generic
	/// argument ties to this page.
	/// </summary>
	public PostfachPage()
	{
		// Must run first: it builds the tabs and lists declared in XAML.
		InitializeComponent();
	}
}
