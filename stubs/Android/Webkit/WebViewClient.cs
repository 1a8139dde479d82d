// Stand-in for Android.Webkit (the Android platform): the web view and the client it reports
// page loads to.
namespace Android.Webkit;

public class WebView
{
    public WebViewClient? WebViewClient { get; private set; }

    public void SetWebViewClient(WebViewClient client) => WebViewClient = client;
}

public class WebViewClient
{
    public virtual void OnPageFinished(WebView? view, string? url)
    {
    }
}
