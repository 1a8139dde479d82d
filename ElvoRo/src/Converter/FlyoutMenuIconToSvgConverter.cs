/*
 * Maps a flyout menu title to a PNG icon file name, despite the Svg in the class name. The title
 * is compared with the current localized Resources.Labels strings, so the mapping follows
 * whichever language those resources resolve to.
 */
using System.Globalization;
using Microsoft.Maui.Graphics;

namespace ElvoRo.Converter;

public class FlyoutMenuIconToSvgConverter : IValueConverter
{
    public object Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
    {
        // Non-string values convert to null.
        if (value is not string iconName)
        {
            return null;
        }

        // For example, the Settings label text becomes "settings.png", and an unknown title such
        // as "Foo" becomes "Foo.png".
        return GetIconName(iconName) + ".png";
    }

    private static string GetIconName(string iconName)
    {
        // Branches are tested top to bottom, so if two labels resolve to the same text, the
        // earlier branch wins.
        if (iconName == Resources.Labels.Overview)
        {
            return "home";
        }
        else if (iconName == Resources.Labels.MyHearingSystems)
        {
            return "hear";
        }

        else if (iconName == Resources.Labels.MyGlasses)
        {
            return "glasses";
        }

        else if (iconName == Resources.Labels.MyHearingAssets)
        {
            return "diagram";
        }
        else if (iconName == Resources.Labels.Contact2)
        {
            return "maps";
        }
        else if (iconName == Resources.Labels.MyHNODoctor || iconName == Resources.Labels.MyEyeDoctor)
        {
            // Two different labels, MyHNODoctor and MyEyeDoctor, share the doctor icon.
            return "doctor";
        }
        else if (iconName == Resources.Labels.MyAppointments)
        {
            return "calendar";
        }
        else if (iconName == Resources.Labels.Postbox)
        {
            return "mail";
        }
        else if (iconName == Resources.Labels.MyProfile)
        {
            return "profile";
        }
        else if (iconName == Resources.Labels.Settings)
        {
            return "settings";
        }
        else if (iconName == Resources.Labels.MyRemotes)
        {
            return "remotes";
        }
        else if (iconName == Resources.Labels.MyServiceplan)
        {
            return "serviceplan";
        }
        else if (iconName == Resources.Labels.MyOrders)
        {
            return "order";
        }
        else if (iconName == Resources.Labels.MyContactlens)
        {
            return "contactlens";
        }
        else if (iconName == Resources.Labels.MyDocuments)
        {
            return "documents";
        }

        // Unmatched titles fall through unchanged, so the caller still gets a file name built from
        // the title itself.
        return iconName;
    }

    public object ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture)
    {
        throw new NotImplementedException();
    }
}
