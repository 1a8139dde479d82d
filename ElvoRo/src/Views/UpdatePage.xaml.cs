/*
 * Code-behind for the update page, which only loads its XAML layout.
 */
using ElvoRo.ViewModels;

namespace ElvoRo.Views
{
    public partial class UpdatePage : BaseContentPage<UpdateViewModel>
    {
        public UpdatePage()
        {
            // Builds the controls declared in the page's XAML; they exist only after this call.
            InitializeComponent();
        }
    }
}
