/*
 * Page for BonusKarteViewModel; its constructor only loads the XAML.
 */
using ElvoRo.ViewModels;

namespace ElvoRo.Views;

public partial class BonusKartePage : BaseContentPage<BonusKarteViewModel>
{
	public BonusKartePage()
	{
        InitializeComponent();
    }
}
