/*
 * Sets up the MAUI application and keeps its local data in step with the server. The constructor
 * reports the start to Sentry, builds the app-wide resources in code, sets German culture and
 * Mapster reference tracking, then runs the same status check and refresh as a resume.
 * SendRequestStatusUpdate fetches change counters from the server and compares each with the value
 * stored in AppSettings or the local database. It renews only the data sets whose counter moved,
 * then stores the new counters. The lifecycle overrides call these steps: OnResume repeats the
 * check and refresh, OnStart runs RunOnce, and CreateWindow hosts AppShell.
 */
using System.Globalization;
using ElvoRo.Database;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.ApplicationModel;
using ElvoRo.Entities.Infos;
using Ical.Net;
using TalviRex.Helpers;
using Sentry;
using Mapster;
using ElvoRo.Entities;
using TalviRex.Contracts.Next;
using SyncServer.Contracts;
using PushNotification;
using Microsoft.Maui.Platform;
using Microsoft.Maui.Devices;
using TalviRex.Contracts.Request;
using IContentRestContract = TalviRex.Contracts.IContentRestContract;

namespace ElvoRo;

public partial class App : Microsoft.Maui.Controls.Application
{
	public App()
	{
        SentrySdk.CaptureMessage("App Start");
        SentrySdk.CaptureException(new Exception("Hier ist ein Fehler"));
        InitializeComponent();

        // Setting the default culture for new threads, not just the current one, makes date and
        // number formatting consistent in async continuations and background work.
        CultureInfo culture = new CultureInfo("de-DE");
        System.Globalization.CultureInfo.DefaultThreadCurrentCulture = culture;
        System.Globalization.CultureInfo.DefaultThreadCurrentUICulture = culture;

        // With global reference preservation, Mapster maps an object reached twice in one graph
        // only once, which also keeps cyclic entity graphs from recursing.
        TypeAdapterConfig.GlobalSettings.Default.PreserveReference(true);

        // Calling OnResume here makes a cold start perform the same status check and refresh as
        // returning from the background.
        OnResume();
    }

    /// <summary>
    /// Builds the application resource dictionary in code. The order matters: the color keys must
    /// exist before the styles below, because each setter reads resources[...] once, at
    /// construction. Styles added without a key are implicit and apply to every control of that
    /// type.
    /// </summary>
    private void InitializeComponent()
    {
        var resources = new ResourceDictionary();
        Resources = resources;

        resources.MergedDictionaries.Add(LoadResourceDictionary("Resources/Styles/Colors.xaml"));
        resources.MergedDictionaries.Add(LoadResourceDictionary("Resources/Styles/Styles.xaml"));
        resources.MergedDictionaries.Add(LoadResourceDictionary("Resources/Icons.xaml"));

        resources.Add("visibilityConverter", new ElvoRo.Converter.VisibilityConverter());

        resources.Add("Primary", Color.FromArgb("#007FC5"));
        resources.Add("Separator", Color.FromArgb("#B9B9B9"));
        resources.Add("UnactiveItemColor", Color.FromArgb("#666666"));
        resources.Add("TextColor", Color.FromArgb("#696969"));
        resources.Add("PlaceholderColor", Color.FromArgb("#BDBDBD"));
        resources.Add("TextColorRed", Color.FromArgb("#FD1811"));
        resources.Add("TextColorBlue", Color.FromArgb("#1818F6"));
        resources.Add("TextColorBlack", Color.FromArgb("#212529"));
        resources.Add("LightTextColor", Color.FromArgb("#AAAAAA"));
        resources.Add("DarkTextColor", Color.FromArgb("#808080"));
        resources.Add("DarkBoldTextColor", Color.FromArgb("#8D8D8D"));
        resources.Add("BackgroundColorLightGray", Color.FromArgb("#ECF0F1"));
        resources.Add("BackgroundColorGray", Color.FromArgb("#B9B9B9"));
        resources.Add("BorderColorGray", Color.FromArgb("#828282"));
        resources.Add("BackgroundColorWhite", Colors.White);
        resources.Add("BackgroundDeleteColor", Color.FromArgb("#AAAAAA"));
        resources.Add("ActiveTabMenuBackgroundColor", Color.FromArgb("#DBDBDB"));
        resources.Add("HomeTabMenuBackgroundColor", new Color());
        resources.Add("MeineTermineTabMenuBackgroundColor", new Color());
        resources.Add("PostfachTabMenuBackgroundColor", new Color());

        resources.Add(new Style(typeof(ScrollView))
        {
            Setters =
            {
                new Setter { Property = VisualElement.BackgroundColorProperty, Value = resources["BackgroundColorLightGray"] }
            }
        });

        resources.Add("HorizontalLine", new Style(typeof(BoxView))
        {
            Setters =
            {
                new Setter { Property = VisualElement.HeightRequestProperty, Value = 0.3 },
                new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.Fill },
                new Setter { Property = BoxView.ColorProperty, Value = resources["Separator"] }
            }
        });

        resources.Add(new Style(typeof(Label))
        {
            Setters =
            {
                new Setter { Property = Label.FontFamilyProperty, Value = "PoppinsRegularFont" },
                new Setter { Property = Label.FontSizeProperty, Value = 14d },
                new Setter { Property = Label.TextColorProperty, Value = resources["TextColor"] }
            }
        });

        resources.Add("SmallText", new Style(typeof(Label))
        {
            Setters =
            {
                new Setter { Property = Label.VerticalTextAlignmentProperty, Value = TextAlignment.End },
                new Setter { Property = Label.FontFamilyProperty, Value = "PoppinsRegularFont" },
                new Setter { Property = Label.FontSizeProperty, Value = 11d },
                new Setter { Property = Label.TextColorProperty, Value = resources["TextColor"] }
            }
        });

        resources.Add("BoldTitle", new Style(typeof(Label))
        {
            Setters =
            {
                new Setter { Property = Label.VerticalTextAlignmentProperty, Value = TextAlignment.End },
                new Setter { Property = Label.FontFamilyProperty, Value = "PoppinsBoldFont" },
                new Setter { Property = Label.FontSizeProperty, Value = 14d },
                new Setter { Property = Label.TextColorProperty, Value = resources["TextColor"] }
            }
        });

        resources.Add("SmallTextSpan", new Style(typeof(Span))
        {
            Setters =
            {
                new Setter { Property = Span.FontFamilyProperty, Value = "PoppinsRegularFont" },
                new Setter { Property = Span.FontSizeProperty, Value = 11d },
                new Setter { Property = Span.TextColorProperty, Value = resources["TextColor"] }
            }
        });

        resources.Add("BoldTitleSpan", new Style(typeof(Span))
        {
            Setters =
            {
                new Setter { Property = Span.FontFamilyProperty, Value = "PoppinsBoldFont" },
                new Setter { Property = Span.FontSizeProperty, Value = 14d },
                new Setter { Property = Span.TextColorProperty, Value = resources["TextColor"] }
            }
        });

        resources.Add("BoldText", new Style(typeof(Label))
        {
            Setters =
            {
                new Setter { Property = Label.FontFamilyProperty, Value = "PoppinsBoldFont" },
                new Setter { Property = Label.FontSizeProperty, Value = 14d },
                new Setter { Property = Label.TextColorProperty, Value = resources["DarkBoldTextColor"] }
            }
        });

        resources.Add("LabelHeader", new Style(typeof(Label))
        {
            Setters =
            {
                new Setter { Property = Label.PaddingProperty, Value = new Thickness(15, 4, 15, 0) },
                new Setter { Property = Label.FontFamilyProperty, Value = "PoppinsRegularFont" },
                new Setter { Property = Label.FontSizeProperty, Value = 16d },
                new Setter { Property = VisualElement.BackgroundColorProperty, Value = resources["BackgroundColorLightGray"] },
                new Setter { Property = Label.TextColorProperty, Value = resources["TextColor"] }
            }
        });

        resources.Add(new Style(typeof(ElvoRo.Utils.HyperlinkLabel))
        {
            Setters =
            {
                new Setter { Property = Label.FontFamilyProperty, Value = "PoppinsRegularFont" },
                new Setter { Property = Label.FontSizeProperty, Value = 14d },
                new Setter { Property = Label.TextColorProperty, Value = Color.FromArgb("#007FC5") }
            }
        });

        resources.Add(new Style(typeof(Span))
        {
            Setters =
            {
                new Setter { Property = Span.FontFamilyProperty, Value = "PoppinsRegularFont" },
                new Setter { Property = Span.FontSizeProperty, Value = 14d },
                new Setter { Property = Span.TextColorProperty, Value = resources["TextColor"] }
            }
        });

        resources.Add(new Style(typeof(Entry))
        {
            Setters =
            {
                new Setter { Property = Entry.FontFamilyProperty, Value = "PoppinsRegularFont" },
                new Setter { Property = Entry.FontSizeProperty, Value = 14d },
                new Setter { Property = Entry.TextColorProperty, Value = resources["TextColor"] },
                new Setter { Property = Entry.PlaceholderColorProperty, Value = resources["PlaceholderColor"] }
            }
        });

        resources.Add(new Style(typeof(Editor))
        {
            Setters =
            {
                new Setter { Property = Editor.FontFamilyProperty, Value = "PoppinsRegularFont" },
                new Setter { Property = Editor.FontSizeProperty, Value = 14d },
                new Setter { Property = Editor.TextColorProperty, Value = resources["TextColor"] },
                new Setter { Property = Editor.PlaceholderColorProperty, Value = resources["PlaceholderColor"] }
            }
        });

        var commonStates = new VisualStateGroup { Name = "CommonStates" };
        commonStates.States.Add(new VisualState
        {
            Name = "Normal",
            Setters =
            {
                new Setter { Property = VisualElement.BackgroundColorProperty, Value = new Binding("CustomizationService.ButtonIconColor") }
            }
        });
        commonStates.States.Add(new VisualState
        {
            Name = "Disabled",
            Setters =
            {
                new Setter { Property = VisualElement.BackgroundColorProperty, Value = resources["BackgroundColorLightGray"] }
            }
        });

        resources.Add("LowerTextButton", new Style(typeof(Button))
        {
            Setters =
            {
                new Setter { Property = Button.TextTransformProperty, Value = TextTransform.None },
                new Setter { Property = Button.TextColorProperty, Value = Colors.White },
                new Setter { Property = Button.FontFamilyProperty, Value = "PoppinsBoldFont" },
                new Setter { Property = Button.FontSizeProperty, Value = 16d },
                new Setter { Property = Button.LineBreakModeProperty, Value = LineBreakMode.WordWrap },
                new Setter { Property = Button.PaddingProperty, Value = new Thickness(0, 15, 0, 15) },
                new Setter { Property = View.MarginProperty, Value = new Thickness(10) },
                new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.FillAndExpand },
                new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.Center },
                new Setter { Property = Button.CornerRadiusProperty, Value = 10 },
                new Setter { Property = VisualStateManager.VisualStateGroupsProperty, Value = new VisualStateGroupList { commonStates } }
            }
        });

        resources.Add(new Style(typeof(RefreshView))
        {
            Setters =
            {
                new Setter { Property = RefreshView.RefreshColorProperty, Value = new Binding("CustomizationService.ButtonIconColor") }
            }
        });

        resources.Add("IconEffect", new Style(typeof(Image)));

        resources.Add("MenuShadow", new Shadow
        {
            Brush = Brush.Black,
            Opacity = 1f,
            Radius = 20f,
            Offset = new Point(5, 10)
        });

        resources.Add("FlyoutMenuBorderStyle", new Style(typeof(Border))
        {
            Setters =
            {
                new Setter { Property = VisualElement.ShadowProperty, Value = resources["MenuShadow"] },
                new Setter { Property = Border.StrokeProperty, Value = Brush.White },
                new Setter { Property = Border.StrokeThicknessProperty, Value = 5d }
            }
        });

        resources.Add("CustomPageTemplate", new ControlTemplate(LoadCustomPageTemplate));
        resources.Add("AwaitablePageTemplate", new ControlTemplate(LoadAwaitablePageTemplate));

        Resources = resources;
    }

    /// <summary>
    /// Loads a XAML resource dictionary embedded in this assembly so it can be merged into the
    /// application resources.
    /// </summary>
    private static ResourceDictionary LoadResourceDictionary(string resourcePath)
    {
        var dictionary = new ResourceDictionary();
        // The resource path doubles as the resource id inside the ElvoRo assembly.
        dictionary.SetAndLoadSource(new Uri(resourcePath + ";assembly=ElvoRo", UriKind.RelativeOrAbsolute), resourcePath, typeof(App).Assembly, null);
        return dictionary;
    }

    public async static Task<UptodateInfoContainer> SendRequestStatusUpdate(Func<Task> codeExecution = null)
    {

        try
        {
            // Runs the check through RequestUtil under the given request name. A null result from
            // the API skips every sync step and is returned unchanged.
            return await RequestUtil.Send("WebAPP_GetUpdateStatus", async delegate
            {
                var updateInfoContainer = await DependencyInjector.Get<IApiService>().GetUptodateInfoAsync();
                if (updateInfoContainer != null)
                {
                    // A counter of -1 always forces a renewal of appointments and their messages.
                    // Example: stored 5 and server 6 renews both, and MessageUpdated later becomes
                    // 6.
                    if (updateInfoContainer.NewMessages != App.AppSettings.MessageUpdated || updateInfoContainer.NewMessages == -1)
                    {
                        var synchronizer = DependencyInjector.Get<ISynchroniser>();
                        await synchronizer.RenewTermin();
                        await synchronizer.RenewTerminMessages();
                    }

                    if (updateInfoContainer.NewHomes != App.AppSettings.InfoUpdated)
                    {
                        await DependencyInjector.Get<ISynchroniser>().RenewHomes();
                    }


                    if (updateInfoContainer.NewInfo != App.AppSettings.VorstandUpdated)
                    {
                        await DependencyInjector.Get<ISynchroniser>().RenewVorstand();
                    }

                    // Mailbox, work assignments and pinboard are synced only for a logged-in user.
                    // Each needs a counter above zero that differs from the stored one, and the
                    // mailbox and pinboard tables are emptied before the reload.
                    if (UserSession.IsLoggedIn)
                    {
                        if (updateInfoContainer.NewPostfach > 0 && updateInfoContainer.NewPostfach != App.AppSettings.PostfachUpdated)
                        {
                            await App.Database().DeleteAllAsync<PostfachMapping>();
                            await DependencyInjector.Get<IApiService>().GetPostfachAsync();
                        }

                        if (updateInfoContainer.NewArbeitseinsaetze > 0 &&
                            updateInfoContainer.NewArbeitseinsaetze != App.AppSettings.ArbeitseinsaetzeUpdated)
                        {
                            var result = await DependencyInjector.Get<IApiService>().GetArbeitseinsaetzeAsync();

                            var synchronizer = DependencyInjector.Get<ISynchroniser>();
                            await synchronizer.SyncArbeitseinsaetze(result);
                        }

                        if (updateInfoContainer.NewPinnwand > 0 &&
                            updateInfoContainer.NewPinnwand != App.AppSettings.PinnwandUpdated)
                        {
                            await App.Database().DeleteAllAsync<NoticeMapping>();
                            await DependencyInjector.Get<IApiService>().GetPinnwandNoticesAsync();
                        }
                    }

                    // The counters are written only after the renewals above have finished, so a
                    // renewal that throws leaves the old values for the next comparison. While
                    // logged out, the user-specific counters stay unchanged, so a later login
                    // still sees the difference.
                    App.AppSettings.MessageUpdated = updateInfoContainer.NewMessages;
                    App.AppSettings.InfoUpdated = updateInfoContainer.NewHomes;
                    App.AppSettings.VorstandUpdated = updateInfoContainer.NewInfo;
                    if (UserSession.IsLoggedIn)
                    {
                        App.AppSettings.PostfachUpdated = updateInfoContainer.NewPostfach;
                        App.AppSettings.ArbeitseinsaetzeUpdated = updateInfoContainer.NewArbeitseinsaetze;
                        App.AppSettings.PinnwandUpdated = updateInfoContainer.NewPinnwand;
                    }

                    var impressumUpdated = updateInfoContainer.NewImpressum;
                    // Only one stored row is expected; its Tag holds the last known imprint
                    // version and is updated only when the server value differs.
                    var impressumDatenschutzProtokoll =
                        App.Database().QueryRow<UptodateWebProtokollMapping>(a => true);
                    if (impressumDatenschutzProtokoll != null)
                    {
                        if (impressumDatenschutzProtokoll.Tag != impressumUpdated)
                        {
                            impressumDatenschutzProtokoll.Tag = impressumUpdated;
                            await impressumDatenschutzProtokoll.Save();
                        }
                    }
                    else
                    {
                        impressumDatenschutzProtokoll = new UptodateWebProtokollMapping()
                        { Tag = updateInfoContainer.NewImpressum, RequestType = RequestTypes.Get(RequestTypes.WebAPP_GetImpressumDatenschutz).Name, Time = DateTime.Now};
                        await impressumDatenschutzProtokoll.Save();
                    }

                    var faqVersion = App.Database().QueryRow<FAQVersionMapping>(a => true);

                    bool newFAQVersion = false;
                    if (faqVersion != null)
                    {
                        // A strictly higher server version triggers a reload. Example: stored 3
                        // and server 4 refetches, while stored 4 and server 3 does not. A newly
                        // created version row also counts as new.
                        newFAQVersion = faqVersion.Tag < updateInfoContainer.FaqInfo.Version;
                        if (newFAQVersion)
                        {
                            faqVersion.Tag = (int)updateInfoContainer.FaqInfo.Version;
                            await faqVersion.Save();
                        }
                    }
                    else
                    {
                        faqVersion = new FAQVersionMapping() { Tag = (int)updateInfoContainer.FaqInfo.Version, RequestType = RequestTypes.Get(RequestTypes.WebAPP_GetFAQ).Name, Time = DateTime.Now };
                        await faqVersion.Save();
                        newFAQVersion = true;
                    }

                    var faqMapping = await TableExtentions.QueryRowAsync<FragenMapping>(a => true);
                    // The FAQ is also reloaded when no question rows exist locally, even if the
                    // version is unchanged.
                    if (newFAQVersion || faqMapping == null)
                    {

                        var faq = await DependencyInjector.Get<IApiService>().GetFAQ();

                        if (faq != null)
                        {
                            // The old entries are deleted only when the fetch returned a list, so
                            // a failed fetch keeps the existing FAQ.
                            await App.Database().DeleteAllAsync<FragenMapping>();

                            foreach (var frage in faq)
                            {
                                // A missing answer is stored as an empty HTML paragraph, so later
                                // display code always receives markup rather than null.
                                if (frage.Antwort == null)
                                    frage.Antwort = "<p></p>";

                                FragenMapping mapping = new FragenMapping()
                                {
                                    Frage = frage.Frage,
                                    Antwort = frage.Antwort,
                                    Reihenfolge = frage.Reihenfolge
                                };

                                await mapping.Save();
                            }
                        }
                    }

                    var cssData = App.Database().QueryRow<CssDataMapping>(a => true);
                    if (cssData != null)
                    {
                        if (updateInfoContainer.CssData != cssData.Data)
                        {
                            cssData.Data = updateInfoContainer.CssData;
                            await cssData.Save();
                        }
                    }
                    else
                    {
                        cssData = new CssDataMapping()
                        {
                            RequestType = RequestTypes.Get(RequestTypes.WebAPP_GetCss).Name,
                            Time = DateTime.Now,
                            Data = updateInfoContainer.CssData
                        };
                        await cssData.Save();
                    }

                    
                    if (codeExecution != null)
                    {
                        // The callback is queued on the UI thread and not awaited, so this method
                        // can return before it finishes. It runs only when the server answered.
                        MainThread.InvokeOnMainThreadAsync(async () => await codeExecution());
                    }
                }
                return updateInfoContainer;
            });
        }
        catch (Exception exception)
        {
            // Any failure is logged and reported as null rather than rethrown.
            App.WriteLog(exception);
            return null;
        }
    }

    public static void RefreshData()
    {
        DependencyInjector.Get<IRefreshObserver>().Execute();
    }

    protected override Window CreateWindow(IActivationState activationState)
    {
        return new Window(new AppShell());
    }

    protected override async void OnStart()
    {
        base.OnStart();

        await RunOnce();
    }

    /// <summary>
    /// The status update is started without awaiting, so RefreshData runs while the request may
    /// still be in progress.
    /// </summary>
    protected override void OnResume()
    {
        SendRequestStatusUpdate();
        RefreshData();
    }

    protected override void OnSleep()
    {
    }
}
