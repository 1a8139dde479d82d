/*
 * Code-behind for the branch page. The constructor hands the view model to the base page and then
 * calls SetupUi. When the view model reports a change to Filiale, UpdateContent asks the view
 * model to refresh its page content. It then passes each view model getter and its matching
 * control setter to BindPropertyIf, so the named XAML controls follow the view model's values.
 */
namespace ElvoRo.Views;

using System.ComponentModel;
using Microsoft.Maui.Controls;
using ElvoRo.ViewModels;
using Microsoft.Maui.Controls.Xaml;
using ElvoRo.Util;
using Microsoft.Maui.ApplicationModel.Communication;


[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class MeineFilialePage : BaseContentPage<MeineFilialeViewModel>
{
    /// <summary>
    /// The view model goes to the base constructor, which by language rules runs before this body.
    /// </summary>
    public MeineFilialePage(MeineFilialeViewModel viewModel) : base(viewModel)
    {
        // Runs after the base constructor has received the view model.
        this.SetupUi();
    }

    /// <summary>
    /// Handles changes in the ViewModel's property values.
    /// </summary>
    protected override void OnViewModelPropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        // The base handler runs first, before the page reacts to the change.
        base.OnViewModelPropertyChanged(sender, e);

        // Check if the changed property is the Filiale property
        if (e.PropertyName == nameof(MeineFilialeViewModel.Filiale))
        {
            // Only a Filiale change rebuilds the page. Other property changes are left to the base
            // handler.
            UpdateContent();
        }
    }

    /// <summary>
    /// Updates the content of the UI based on the ViewModel properties.
    /// </summary>
    void UpdateContent()
    {
        // Update the main content of the page
        ViewModel?.UpdatePageContent();

        // Bind specific properties from ViewModel to UI elements
        ViewModel?.BindPropertyIf(() => ViewModel?.Title, s => Title = s);

        ViewModel?.BindPropertyIf(() => ViewModel?.RefreshCommand, command => RefreshView.Command = command);
        // The RefreshView passes itself as the parameter, so the refresh command receives the
        // control instance.
        ViewModel?.BindPropertyIf(() => ViewModel?.RefreshCommand, _ => RefreshView.CommandParameter = RefreshView);
        ViewModel?.BindPropertyIf(() => ViewModel?.IsRefreshing, isRefreshing => RefreshView.IsRefreshing = isRefreshing);

        // Two separate flags drive the empty-state layout and the data layout, one flag for each.
        ViewModel?.BindPropertyIf(() => ViewModel?.IsNoDataAvailable, isNoDataAvailable => NoDataAvailableLayout.IsVisible = isNoDataAvailable);
        ViewModel?.BindPropertyIf(() => ViewModel?.IsDataAvailable, isDataAvailable => DataAvailableStack.IsVisible = isDataAvailable);
        ViewModel?.BindPropertyIf(() => ViewModel?.Name, text => FilialeName.Text = text);
        ViewModel?.BindPropertyIf(() => ViewModel?.Address, text => FilialeAddressTop.Text = text);
        // The same address fills two labels, one at the top and one in the details.
        ViewModel?.BindPropertyIf(() => ViewModel?.Address, text => FilialeAddress.Text = text);

        ViewModel?.BindPropertyIf(() => ViewModel?.PhoneNumber, text => FilialeVoiceNumberLayout.ItemText = text);
        ViewModel?.BindPropertyIf(() => ViewModel?.CallPhoneNumberCommand, command => FilialeVoiceNumberLayout.Command = command);
        // The phone number is both the shown text and the call command's parameter, so tapping
        // passes that number to CallPhoneNumberCommand.
        ViewModel?.BindPropertyIf(() => ViewModel?.PhoneNumber, text => FilialeVoiceNumberLayout.CommandParameter = text);

        ViewModel?.BindPropertyIf(() => ViewModel?.Website, text => WebSiteLayout.ItemText = text);
        ViewModel?.BindPropertyIf(() => ViewModel?.OpenWebsiteCommand, command => WebSiteLayout.Command = command);
        ViewModel?.BindPropertyIf(() => ViewModel?.Website, text => WebSiteLayout.CommandParameter = text);

        ViewModel?.BindPropertyIf(() => ViewModel?.Mail, text => MailLayout.ItemText = text);
        ViewModel?.BindPropertyIf(() => ViewModel?.SendMailCommand, command => MailLayout.Command = command);
        ViewModel?.BindPropertyIf(() => ViewModel?.Mail, text => MailLayout.CommandParameter = text);

        ViewModel?.BindPropertyIf(() => ViewModel?.IsOpeningHoursVisible, isOpenHoursVisible => OpeningLayout.IsVisible = isOpenHoursVisible);
        // The view model decides whether the opening-hours section is shown and whether it is
        // expanded, using two separate values.
        ViewModel?.BindPropertyIf(() => ViewModel?.IsExpanded, isExpanded => OpeningLayout.IsExpanded = isExpanded);
        ViewModel?.BindPropertyIf(() => ViewModel?.OpeningHours, openingHours => OpeningHoursCollectionView.ItemsSource = openingHours);
    }
}
