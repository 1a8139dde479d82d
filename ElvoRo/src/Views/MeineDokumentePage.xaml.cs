/*
 * Code-behind for a page typed to MeineDokumenteViewModel; its constructor only loads the XAML.
 */
using ElvoRo.ViewModels;

namespace ElvoRo.Views;

public partial class MeineDokumentePage : BaseContentPage<MeineDokumenteViewModel>
{
    public MeineDokumentePage()
    {
        InitializeComponent();
    }
}
