/*
 * Login page code-behind, typed to LoginViewModel through its generic base page.
 */
using ElvoRo.ViewModels;

namespace ElvoRo.Views;

public partial class LoginPage : BaseContentPage<LoginViewModel>
{
    public LoginPage()
	{
		InitializeComponent();
	}
}
