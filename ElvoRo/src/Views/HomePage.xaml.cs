/*
 * Declares the home page on a HomeViewModel-typed base; its constructor only loads the XAML
 * layout.
 */
using ElvoRo.ViewModels;

namespace ElvoRo.Views
{
    public partial class HomePage : BaseContentPage<HomeViewModel>
    {
        public HomePage()
        {
            InitializeComponent();
        }
    }
}
