/*
 * Page code-behind whose generic base sets its view model type.
 */
using ElvoRo.ViewModels;

namespace ElvoRo.Views;

public partial class FilialsuchePage : BaseContentPage<FilialsucheViewModel>
{
	public FilialsuchePage()
	{
		// Builds the controls declared in the page's XAML.
		InitializeComponent();
	}
}
