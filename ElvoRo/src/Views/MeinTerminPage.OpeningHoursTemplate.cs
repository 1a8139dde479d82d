#if MACCATALYST
using Microsoft.Maui.Handlers;
#endif
using CommunityToolkit.Maui.Views;
using ElvoRo.Entities;
using ElvoRo.Models;
using ElvoRo.ViewModels;

using Mapster;

using Microsoft.Extensions.DependencyInjection;

using Sentry;

using ZXing.Net.Maui;

namespace ElvoRo.Views;

public partial class MeinTerminPage : BaseContentPage<MeinTerminViewModel>
{
    private static DataTemplate CreateOpeningHoursTemplate()
    {
        return new DataTemplate(CreateOpeningHoursItem);
    }

    private static object CreateOpeningHoursItem()
    {
        var layout = new HorizontalStackLayout();

        var dayLabel = new Label
        {
            FontFamily = "PoppinsBoldFont",
            FontSize = 14d
        };
        dayLabel.SetBinding(Label.TextProperty, nameof(DailyOpeningHours.DayOfWeek));
        dayLabel.WidthRequest = 30d;
        layout.Children.Add(dayLabel);

        var formattedText = new FormattedString();
        formattedText.Spans.Add(new Span { Text = "  " });

        var hoursSpan = new Span { FontSize = 14d };
        hoursSpan.SetBinding(Span.TextProperty, nameof(DailyOpeningHours.Hours));
        formattedText.Spans.Add(hoursSpan);

        layout.Children.Add(new Label { FormattedText = formattedText });

        return layout;
    }
}
