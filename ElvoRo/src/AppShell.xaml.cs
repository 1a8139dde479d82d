/*
 * Shell subclass whose constructor loads the shell content declared in its XAML.
 */
using ElvoRo.Resources;
using ElvoRo.Views;
using TalviRex.Contracts.Next.ExceptionManagements;

namespace ElvoRo;

public partial class AppShell : Shell
{
	public AppShell()
	{
		// Without this call, the XAML-declared pages and routes are never created.
		InitializeComponent();
	}
}
