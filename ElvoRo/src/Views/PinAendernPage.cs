namespace ElvoRo.Views;

using System.ComponentModel;
using System.Threading.Tasks;
using ElvoRo.ViewModels;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class PinAendernPage : BaseContentPage<PinAendernViewModel>
{
    public PinAendernPage()
    {
        InitializeComponent();
    }

    /// <summary>
    /// async void: the handler is subscribed only after the visibility wait finishes.
    /// </summary>
    protected override async void OnAppearing()
    {
        base.OnAppearing();

        while (!oldPinEntry.IsVisible)
        {
            //wait for page to be visible for keyboard to open 
            await Task.Delay(20);
        }

        // Focus must be set on the UI thread; dispatching queues it after the current layout pass
        // so the keyboard can open.
        Application.Current.Dispatcher.Dispatch(() => oldPinEntry.Focus());

        // Event-Listener hinzufügen
        _viewModel.PropertyChanged += ViewModel_PropertyChanged;
    }

    protected override void OnDisappearing()
    {
        // Unsubscribing here pairs with OnAppearing, so each appearance adds exactly one handler.
        base.OnDisappearing();

        // Event-Listener entfernen, um Memory Leaks zu vermeiden
        _viewModel.PropertyChanged -= ViewModel_PropertyChanged;
    }


    private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        // Fires on every OldPin change once it holds four or more characters, so each further edit
        // refocuses the new PIN field. MaxLength="4" caps entry at four.
        if (e.PropertyName == nameof(_viewModel.OldPin) && _viewModel.OldPin.Length >= 4)
        {
            //wait for text to be set to viewmodel
            _ = Task.Run(async () =>
            {
                await Task.Delay(20);
                Application.Current.Dispatcher.Dispatch(() => newPinEntry.Focus());
            }).ConfigureAwait(false);

        }
    }
}
