/*
 * Page that loads its XAML, then creates its view model with itself as host and binds to it.
 */
using ElvoRo.ViewModel;

namespace ElvoRo.Views.Pages.AppSettings;
public partial class EditSyncAppSetting : ContentPage {

    EditSyncAppSettingViewModel vm;

    public EditSyncAppSetting() {
        InitializeComponent();

        vm = new EditSyncAppSettingViewModel(this);

        this.BindingContext = this.vm;

    }
}
