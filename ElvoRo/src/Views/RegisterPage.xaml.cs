/*
 * Page typed to RegisterViewModel through its generic base; it loads its XAML and adds no logic of
 * its own.
 */
using Common.Interfaces;
using ElvoRo.Resources;
using ElvoRo.ViewModels;

namespace ElvoRo.Views;

public partial class RegisterPage : BaseContentPage<RegisterViewModel>
{
	public RegisterPage()
	{
		InitializeComponent();
	}
    protected override void OnAppearing()
    {
        // Runs the base class's appearing logic unchanged.
        base.OnAppearing();
    }
}
