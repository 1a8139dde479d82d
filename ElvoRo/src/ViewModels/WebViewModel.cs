/*
 * Holds an HTML source for a web view; setting Url swaps in a page whose iframe embeds a map
 * filling the view.
 */
using ElvoRo.Utils;

namespace ElvoRo.ViewModels;

public class WebViewModel : ViewModelBase
{
    private HtmlWebViewSource? _source;

    public WebViewModel(ParamContainer paramContainer) : base(paramContainer)
    {
        Title = "***";
    }

    public override Task Initialize()
    {
        return Task.CompletedTask;
    }

    /// <summary>
    /// The setter raises change notification through SetProperty, so a bound web view picks up the
    /// new content.
    /// </summary>
    public HtmlWebViewSource? Source
    {
        get => _source;
        set => SetProperty(ref _source, value);
    }

    public string Url
    {
        set => Source = new HtmlWebViewSource()
        {
            Html =
                "<iframe src=\"https://www.google.com/maps/embed?pb=!1m18!1m12!1m3!1d2455.119240994484!2d0.0!3d0.0!2m3!1f0!2f0!3f0!3m2!1i1024!2i768!4f13.1!3m3!1m2!1s0x0%3A0x0!2sExample%20Shop%20Sample%20Town!5e0!3m2!1sen!2sde!4v1646905996919!5m2!1sen!2sde\" width=\"100%\" height=\"100%\" style=\"border:0;\" allowfullscreen=\" loading=\"lazy\"></iframe>"
        };
    }
}
