/*
 * Shows alerts and action sheets on the current page. Each call is handed to the application
 * dispatcher, so callers on any thread reach the UI thread. The target page is looked up when the
 * dispatched work runs, which needs Application.Current and its MainPage to be set.
 */
using ElvoRo.Interfaces;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Dispatching;

namespace ElvoRo.Services.Core;

public class AlertService : IAlertService
{
    /// <summary>
    /// Returns without waiting. The dispatched alert is never awaited, so the caller cannot tell
    /// when it closes.
    /// </summary>
    public void DisplayAlert(string title, string message, string button)
    {
        Application.Current.Dispatcher.DispatchAsync(async () =>
        {
            await GetCurrentPage().DisplayAlert(title, message, button);
        });
    }

    /// <summary>
    /// The single button is passed as the cancel button with no accept button, and the task
    /// completes once the alert closes.
    /// </summary>
    public Task<bool> DisplayAlertAsync(string title, string message, string button)
    {
        return Application.Current.Dispatcher.DispatchAsync<bool>(async () =>
        {
            return await GetCurrentPage().DisplayAlert(title, message, null, button);
        });
    }

    public Task<bool> DisplayAlertAsync(string title, string message, string accept, string cancel)
    {
        return Application.Current.Dispatcher.DispatchAsync<bool>(async () =>
        {
            return await GetCurrentPage().DisplayAlert(title, message, accept, cancel);
        });
    }

    public Task<string> DisplayActionSheetAsync(string title, string cancel,
        string destruction, params string[] buttons)
    {
        return Application.Current.Dispatcher.DispatchAsync<string>(async () =>
        {
            return await GetCurrentPage().DisplayActionSheet(title, cancel, destruction, buttons);
        });
    }

    /// <summary>
    /// Uses the navigation stack's current page when the pattern matches, otherwise MainPage
    /// itself.
    /// </summary>
    static Page GetCurrentPage()
    {
        return Application.Current.MainPage!.Navigation is NavigationPage np ? np.CurrentPage : Application.Current.MainPage;
    }
}
