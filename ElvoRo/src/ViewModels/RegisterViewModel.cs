/*
 * Shows the registration text and header image from the customization service; the register
 * command replaces the main page with a privacy page marked as the registration context, without
 * using Shell navigation.
 */
using System.Windows.Input;
using ElvoRo.Utils;
using ElvoRo.Views;

namespace ElvoRo.ViewModels;

public class RegisterViewModel : ViewModelBase
{
    public string RegistrationText => _customizationService.RegistrationText;

    public override Task Initialize()
    {
        return Task.CompletedTask;
    }

    public RegisterViewModel(ParamContainer paramContainer) : base(paramContainer)
    {
        RegisterCommand = new Command(RegisterAsync);
        HeaderImage = _customizationService.RegisterViewHeaderImage;
    }

    public ICommand RegisterCommand { get; }

    private void RegisterAsync()
    {
        Application.Current!.MainPage = new DatenschutzPage { IsRegistrationContext = bool.TrueString };
    }
}
