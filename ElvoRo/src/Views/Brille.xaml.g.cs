#pragma warning disable XFO0002 // Data Binding operation may fail at runtime.
namespace ElvoRo.Views {
    
    
    [global::Microsoft.Maui.Controls.Xaml.XamlCompilationAttribute(global::Microsoft.Maui.Controls.Xaml.XamlCompilationOptions.Compile)]
    public partial class Brille : global::Microsoft.Maui.Controls.Grid {
        public Brille() {
            InitializeComponent();
        }
    }
}
