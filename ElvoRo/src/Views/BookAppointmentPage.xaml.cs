/*
 * Hosts a booking web view that shows the view model's awaiter on each navigation and hides it
 * after 1.5 seconds or when navigation completes. For MeinTerminOnline bookings, a URL containing
 * "terminanfragestatus" is cancelled in the web view and opened in the system browser.
 */
using ElvoRo.Models.SubModels;
using ElvoRo.Utils;
using ElvoRo.ViewModels;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using System;
using System.Threading.Tasks;

namespace ElvoRo.Views;

public partial class BookAppointmentPage : BaseContentPage<BookAppointmentViewModel>
{
    private string _lastUrlCall;
    public BookAppointmentPage()
    {
        InitializeComponent();
    }


    private async void WebviewNavigating(object sender, WebNavigatingEventArgs e)
    {
        var redirectTask = TryRedirectToExternBrowser(e);
        await _viewModel.DisplayAwaiterAsync();
        Task.Run(async () => { await Task.Delay(1500); _viewModel.HideAwaiter(); });
        await redirectTask;
    }
    private async Task TryRedirectToExternBrowser(WebNavigatingEventArgs e)
    {
        // A repeated request for the URL just sent to the browser is cancelled once, then the
        // marker is cleared.
        if (e.Url == _lastUrlCall) 
        {
            _lastUrlCall = null;
            e.Cancel = true;
            return;
        }
        if (_viewModel.AppointmentType == AppointmentType.MeinTerminOnline && e.Url.Contains("terminanfragestatus", StringComparison.CurrentCultureIgnoreCase))
        {
            _viewModel.HideAwaiter();
            _lastUrlCall = e.Url;
            e.Cancel = true;
            await Browser.OpenAsync(e.Url);
        }
    }

    private void WebView_Navigated(object sender, WebNavigatedEventArgs e)
    {
        _viewModel.HideAwaiter();
        _lastUrlCall = null;
    }
}
