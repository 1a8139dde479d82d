/*
 * After a page finishes loading, polls every 20 ms until the CustomWebView reports IsLoaded, then
 * raises its custom loaded event, unless IsWebViewLoaded turns true first.
 */
using Android.Webkit;
using ElvoRo.CustomControls;

namespace ElvoRo.Platforms.Android.Handlers;

public class XamWebViewClient: WebViewClient
{

    private readonly CustomWebView? _customWebView;

    public XamWebViewClient(CustomWebView _customwebView)
    {
        _customWebView = _customwebView;
    }


    /// <summary>
    /// This is async void, so the platform does not await it, and polling continues after the
    /// override returns.
    /// </summary>
    public async override void OnPageFinished(global::Android.Webkit.WebView? view, string? url)
    {
        if (_customWebView == null)
        {
            return;
        }

        while (!_customWebView.IsLoaded)
        {
            if (_customWebView.IsWebViewLoaded)
            {
                return;
            }

            await Task.Delay(20);
        }

        _customWebView.RaiseCustomLoaded();
    }
}
