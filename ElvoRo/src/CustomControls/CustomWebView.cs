using ElvoRo.Entities;
using Microsoft.Extensions.Logging;

namespace ElvoRo.CustomControls
{
    public class CustomWebView : WebView
    {
        public bool IsWebViewLoaded = false;
        public event EventHandler CustomLoaded;
        public event EventHandler CustomLoadedAndResized;

        public void RaiseCustomLoaded()
        {
            CustomLoaded?.Invoke(this, new EventArgs());
        }

        public CustomWebView() : base()
        {
            CustomLoaded += CustomWebView_CustomLoaded;
        }

        /// <summary>
        /// On success the height is applied before CustomLoadedAndResized fires and IsWebViewLoaded
        /// is set.
        /// </summary>
        private async void CustomWebView_CustomLoaded(object sender, EventArgs e)
        {
            // get the right height of the loaded web content
            var contentHeight = await GetHtmlContentHeightAsync();
            // A height of -1 means the measurement failed, so the current HeightRequest is kept.
            if (contentHeight > 0)
            {
                HeightRequest = contentHeight;
            }

            CustomLoadedAndResized?.Invoke(this, new EventArgs());
            IsWebViewLoaded = true;
        }

        public async Task<double> GetHtmlContentHeightAsync()
        {
            try
            {
                // the body tag is not recognized by maui! body.scrollHeight delivers height of viewport (with off-screen part)
                // a simple div.scrollHeight delievers only the real height of content, on Windows!
                // BUT on iOS extra padding top AND padding bottom is added to scrollHeight!
                var result = await EvaluateJavaScriptAsync("(function() { var div = document.getElementById('messageDiv'); var paddingTop = parseInt(window.getComputedStyle(div).paddingTop); var paddingBottom = parseInt(window.getComputedStyle(div).paddingBottom); return div.clientHeight - paddingTop - paddingBottom;})();");     
                                                        
                // BUT on Android, the scrollHeight can't bee calculated synchronous after contenLoaded event        
                if (double.TryParse(result, out var heightSingle))
                {
                    // A measured 300 becomes 320, leaving 20 units of slack.
                    return heightSingle + 20;   // to be sure ...more then line-height
                }
                // A script result that does not parse as a number also yields -1.
                return -1;
            }
            catch (Exception ex)
            {
                // The logger is looked up at call time, and the null check lets logging be skipped
                // when none is registered.
                App.GetService<ILogger<App>>()?.LogError(ex, $"Error in '{nameof(GetHtmlContentHeightAsync)}'.");
                return -1; // Return -1 to indicate failure
            }
        }
    }
}
