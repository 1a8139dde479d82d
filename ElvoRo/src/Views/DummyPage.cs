namespace ElvoRo.Views;

/// <summary>
/// The empty first page of the app, shown until App.OnStart has chosen the registration, login
/// or shell.
/// </summary>
public class DummyPage : ContentPage
{
}
