/*
 * Builds the appointment page's view tree in code: a pull-to-refresh scroll of appointment
 * details, action buttons and branch contact rows, all bound by property name, with resources
 * taken from the page first, then the application.
 */
using CommunityToolkit.Maui.Behaviors;
using CommunityToolkit.Maui.Converters;
using CommunityToolkit.Maui.Views;
using ElvoRo.Converter;
using ElvoRo.Resources;
using ElvoRo.ViewModels;
using System.Diagnostics.CodeAnalysis;
using ShapePath = Microsoft.Maui.Controls.Shapes.Path;

namespace ElvoRo.Views;

public partial class MeinTerminPage : BaseContentPage<MeinTerminViewModel>
{
	private Button AddEventToCalendarButton;
	private Button SendMessageButton;

	/// <summary>
	/// Lets the compiler treat both button fields as set once this returns.
	/// </summary>
	[MemberNotNull(nameof(AddEventToCalendarButton), nameof(SendMessageButton))]
	private void InitializeComponent()
	{
		Resources = new ResourceDictionary
		{
			{ "dateWithMonthAbbreviationConverter", new DateWithMonthAbbreviationConverter() },
			{ "shortTimeConverter", new ShortTimeConverter() },
			{ "shortDateConverter", new ShortDateConverter() },
			{ "visibilityConverter", new ElvoRo.Converter.VisibilityConverter() }
		};

		this.SetBinding(TitleProperty, "Title");
		BackgroundColor = Color.FromArgb("#ECF0F1");
		SetValue(ControlTemplateProperty, GetStaticResource("CustomPageTemplate"));
		Shell.SetFlyoutItemIsVisible(this, true);
		Shell.SetNavBarIsVisible(this, false);
		Shell.SetTabBarIsVisible(this, false);

		var iconTint = Color.FromArgb("#757575");

		var refreshView = new RefreshView();
		refreshView.SetBinding(RefreshView.CommandProperty, "RefreshCommand");
		refreshView.SetBinding(RefreshView.IsRefreshingProperty, "IsRefreshing");

		var scrollView = new ScrollView();

		var mainLayout = new StackLayout { Orientation = StackOrientation.Vertical };
		mainLayout.SetValue(BackgroundColorProperty, GetStaticResource("BackgroundColorWhite"));

		var appointmentHeader = new Label { Text = Labels.Appointment };
		appointmentHeader.SetValue(StyleProperty, GetStaticResource("LabelHeader"));
		mainLayout.Children.Add(appointmentHeader);

		var appointmentLine = new BoxView();
		appointmentLine.SetValue(StyleProperty, GetStaticResource("HorizontalLine"));
		mainLayout.Children.Add(appointmentLine);

		var appointmentGrid = new Grid
		{
			Padding = new Thickness(15, 15, 15, 0),
			ColumnDefinitions =
			{
				new ColumnDefinition(new GridLength(40)),
				new ColumnDefinition(new GridLength(40)),
				new ColumnDefinition(new GridLength(90)),
				new ColumnDefinition(new GridLength(40)),
				new ColumnDefinition(GridLength.Star)
			},
			HorizontalOptions = LayoutOptions.FillAndExpand,
			RowDefinitions =
			{
				new RowDefinition(GridLength.Auto),
				new RowDefinition(GridLength.Auto),
				new RowDefinition(GridLength.Auto)
			}
		};

		var scheduleImage = new Image
		{
			Aspect = Aspect.AspectFit,
			HeightRequest = 30,
			HorizontalOptions = LayoutOptions.Start,
			Source = ImageSource.FromFile("schedule.png"),
			VerticalOptions = LayoutOptions.Start,
			WidthRequest = 30
		};
		scheduleImage.Behaviors.Add(new IconTintColorBehavior { TintColor = iconTint });
		Grid.SetRow(scheduleImage, 0);
		Grid.SetColumn(scheduleImage, 0);
		appointmentGrid.Children.Add(scheduleImage);

		var titleLabel = new Label
		{
			FontFamily = "PoppinsBoldFont",
			FontSize = 15,
			VerticalOptions = LayoutOptions.Center
		};
		titleLabel.SetBinding(Label.TextProperty, "AppointmentTitle");
		Grid.SetRow(titleLabel, 0);
		Grid.SetColumn(titleLabel, 1);
		Grid.SetColumnSpan(titleLabel, 4);
		appointmentGrid.Children.Add(titleLabel);

		var dateAtLabel = new Label { FontSize = 14, Text = Labels.DateAt };
		Grid.SetRow(dateAtLabel, 1);
		Grid.SetColumn(dateAtLabel, 1);
		appointmentGrid.Children.Add(dateAtLabel);

		var dateLabel = new Label { FontFamily = "PoppinsBoldFont", FontSize = 14 };
		dateLabel.SetBinding(Label.TextProperty, new Binding("AppointmentStart", converter: (IValueConverter)GetStaticResource("dateWithMonthAbbreviationConverter")));
		Grid.SetRow(dateLabel, 1);
		Grid.SetColumn(dateLabel, 2);
		Grid.SetColumnSpan(dateLabel, 3);
		appointmentGrid.Children.Add(dateLabel);

		var timeFromLabel = new Label { FontSize = 14, Text = Labels.TimeFrom };
		timeFromLabel.SetBinding(IsVisibleProperty, new Binding("AppointmentAllDay", converter: new InvertedBoolConverter()));
		Grid.SetRow(timeFromLabel, 2);
		Grid.SetColumn(timeFromLabel, 1);
		appointmentGrid.Children.Add(timeFromLabel);

		var startTimeSpan = new Span { FontFamily = "PoppinsBoldFont", FontSize = 14 };
		startTimeSpan.SetBinding(Span.TextProperty, new Binding("AppointmentStart", converter: (IValueConverter)GetStaticResource("shortTimeConverter")));
		var startTimeLabel = new Label
		{
			FormattedText = new FormattedString
			{
				Spans =
				{
					startTimeSpan,
					new Span { Text = " " },
					new Span { FontFamily = "PoppinsBoldFont", FontSize = 14, Text = Labels.Time }
				}
			}
		};
		startTimeLabel.SetBinding(IsVisibleProperty, new Binding("AppointmentAllDay", converter: new InvertedBoolConverter()));
		Grid.SetRow(startTimeLabel, 2);
		Grid.SetColumn(startTimeLabel, 2);
		appointmentGrid.Children.Add(startTimeLabel);

		var timeToLabel = new Label { FontSize = 14, Text = Labels.TimeTo };
		timeToLabel.SetBinding(IsVisibleProperty, new Binding("AppointmentAllDay", converter: new InvertedBoolConverter()));
		Grid.SetRow(timeToLabel, 2);
		Grid.SetColumn(timeToLabel, 3);
		appointmentGrid.Children.Add(timeToLabel);

		var endTimeSpan = new Span { FontFamily = "PoppinsBoldFont", FontSize = 14 };
		endTimeSpan.SetBinding(Span.TextProperty, new Binding("AppointmentEnd", converter: (IValueConverter)GetStaticResource("shortTimeConverter")));
		var endTimeLabel = new Label
		{
			FormattedText = new FormattedString
			{
				Spans =
				{
					endTimeSpan,
					new Span { Text = " " },
					new Span { FontFamily = "PoppinsBoldFont", FontSize = 14, Text = Labels.Time }
				}
			}
		};
		endTimeLabel.SetBinding(IsVisibleProperty, new Binding("AppointmentAllDay", converter: new InvertedBoolConverter()));
		Grid.SetRow(endTimeLabel, 2);
		Grid.SetColumn(endTimeLabel, 4);
		appointmentGrid.Children.Add(endTimeLabel);

		var allDayLabel = new Label { FontFamily = "PoppinsBoldFont", FontSize = 14, Text = Labels.AllDay };
		allDayLabel.SetBinding(IsVisibleProperty, "AppointmentAllDay");
		Grid.SetRow(allDayLabel, 2);
		Grid.SetColumn(allDayLabel, 1);
		Grid.SetColumnSpan(allDayLabel, 4);
		appointmentGrid.Children.Add(allDayLabel);

		mainLayout.Children.Add(appointmentGrid);

		AddEventToCalendarButton = new Button { Text = Labels.AddEventToCalendar };
		AddEventToCalendarButton.SetBinding(Button.CommandProperty, "AddEventToCalendarCommand");
		AddEventToCalendarButton.SetBinding(IsVisibleProperty, "IsAddAppointmentVisible");
		AddEventToCalendarButton.SetValue(StyleProperty, GetStaticResource("LowerTextButton"));
		mainLayout.Children.Add(AddEventToCalendarButton);

		SendMessageButton = new Button { Text = Labels.SendMessage };
		SendMessageButton.SetBinding(Button.CommandProperty, "OpenSendMessageCommand");
		SendMessageButton.SetValue(StyleProperty, GetStaticResource("LowerTextButton"));
		mainLayout.Children.Add(SendMessageButton);

		var branchTopLine = new BoxView();
		branchTopLine.SetValue(StyleProperty, GetStaticResource("HorizontalLine"));
		mainLayout.Children.Add(branchTopLine);

		var branchHeader = new Label { Text = Labels.Branch };
		branchHeader.SetValue(StyleProperty, GetStaticResource("LabelHeader"));
		mainLayout.Children.Add(branchHeader);

		var branchLine = new BoxView();
		branchLine.SetValue(StyleProperty, GetStaticResource("HorizontalLine"));
		mainLayout.Children.Add(branchLine);

		var branchLayout = new VerticalStackLayout
		{
			HorizontalOptions = LayoutOptions.FillAndExpand,
			Spacing = 2,
			VerticalOptions = LayoutOptions.FillAndExpand
		};

		var branchNameLayout = new HorizontalStackLayout
		{
			Padding = new Thickness(15, 0, 15, 0),
			Background = Brush.White,
			HeightRequest = 70
		};
		branchNameLayout.SetValue(BackgroundColorProperty, GetStaticResource("BackgroundColorWhite"));
		var homeImage = new Image
		{
			Aspect = Aspect.AspectFit,
			HeightRequest = 30,
			HorizontalOptions = LayoutOptions.Center,
			Source = ImageSource.FromFile("home.png"),
			VerticalOptions = LayoutOptions.Center,
			WidthRequest = 30
		};
		homeImage.Behaviors.Add(new IconTintColorBehavior { TintColor = iconTint });
		branchNameLayout.Children.Add(homeImage);
		var branchNameLabel = new Label
		{
			Margin = new Thickness(20, 4, 0, 0),
			FontSize = 17,
			VerticalOptions = LayoutOptions.CenterAndExpand
		};
		branchNameLabel.SetBinding(Label.TextProperty, "BranchName");
		branchNameLayout.Children.Add(branchNameLabel);
		branchLayout.Children.Add(branchNameLayout);

		var branchAddressLayout = new HorizontalStackLayout
		{
			Padding = new Thickness(15, 0, 15, 0),
			Background = Brush.White,
			HeightRequest = 70
		};
		branchAddressLayout.SetValue(BackgroundColorProperty, GetStaticResource("BackgroundColorWhite"));
		branchAddressLayout.SetBinding(IsVisibleProperty, new Binding("BranchAddress", converter: (IValueConverter)GetStaticResource("visibilityConverter")));
		var mapsImage = new Image
		{
			Aspect = Aspect.AspectFit,
			HeightRequest = 30,
			HorizontalOptions = LayoutOptions.Center,
			Source = ImageSource.FromFile("maps.png"),
			VerticalOptions = LayoutOptions.Center,
			WidthRequest = 30
		};
		mapsImage.Behaviors.Add(new IconTintColorBehavior { TintColor = iconTint });
		branchAddressLayout.Children.Add(mapsImage);
		var branchAddressLabel = new Label
		{
			Margin = new Thickness(20, 4, 0, 0),
			FontSize = 17,
			VerticalOptions = LayoutOptions.CenterAndExpand
		};
		branchAddressLabel.SetBinding(Label.TextProperty, "BranchAddress");
		branchAddressLayout.Children.Add(branchAddressLabel);
		branchLayout.Children.Add(branchAddressLayout);

		var phoneGrid = new Grid
		{
			Padding = new Thickness(15, 0, 15, 0),
			Background = Brush.White,
			ColumnDefinitions =
			{
				new ColumnDefinition(new GridLength(30)),
				new ColumnDefinition(GridLength.Star),
				new ColumnDefinition(new GridLength(15))
			},
			HeightRequest = 70
		};
		phoneGrid.SetValue(BackgroundColorProperty, GetStaticResource("BackgroundColorWhite"));
		phoneGrid.SetBinding(IsVisibleProperty, new Binding("BranchPhoneNumber", converter: (IValueConverter)GetStaticResource("visibilityConverter")));
		var phoneTap = new TapGestureRecognizer();
		phoneTap.SetBinding(TapGestureRecognizer.CommandProperty, "CallPhoneNumberCommand");
		phoneGrid.GestureRecognizers.Add(phoneTap);
		var callImage = new Image
		{
			Aspect = Aspect.AspectFit,
			HorizontalOptions = LayoutOptions.Center,
			Source = ImageSource.FromFile("call.png"),
			VerticalOptions = LayoutOptions.Center,
			WidthRequest = 30
		};
		callImage.Behaviors.Add(new IconTintColorBehavior { TintColor = iconTint });
		Grid.SetColumn(callImage, 0);
		phoneGrid.Children.Add(callImage);
		var phoneLabel = new Label
		{
			Margin = new Thickness(20, 4, 0, 0),
			FontSize = 17,
			VerticalOptions = LayoutOptions.CenterAndExpand
		};
		phoneLabel.SetBinding(Label.TextProperty, "BranchPhoneNumber");
		Grid.SetColumn(phoneLabel, 1);
		phoneGrid.Children.Add(phoneLabel);
		var phoneArrow = new ShapePath
		{
			HeightRequest = 15,
			HorizontalOptions = LayoutOptions.EndAndExpand,
			Rotation = 270,
			WidthRequest = 15
		};
		phoneArrow.SetValue(StyleProperty, GetStaticResource("arrowDown"));
		Grid.SetColumn(phoneArrow, 2);
		phoneGrid.Children.Add(phoneArrow);
		branchLayout.Children.Add(phoneGrid);

		var websiteGrid = new Grid
		{
			Padding = new Thickness(15, 0, 15, 0),
			Background = Brush.White,
			ColumnDefinitions =
			{
				new ColumnDefinition(new GridLength(30)),
				new ColumnDefinition(GridLength.Star),
				new ColumnDefinition(new GridLength(15))
			},
			HeightRequest = 70
		};
		websiteGrid.SetValue(BackgroundColorProperty, GetStaticResource("BackgroundColorWhite"));
		websiteGrid.SetBinding(IsVisibleProperty, new Binding("BranchUrl", converter: (IValueConverter)GetStaticResource("visibilityConverter")));
		var websiteTap = new TapGestureRecognizer();
		websiteTap.SetBinding(TapGestureRecognizer.CommandProperty, "OpenWebsiteCommand");
		websiteGrid.GestureRecognizers.Add(websiteTap);
		var worldImage = new Image
		{
			Aspect = Aspect.AspectFit,
			HeightRequest = 30,
			HorizontalOptions = LayoutOptions.Center,
			Source = ImageSource.FromFile("world.png"),
			VerticalOptions = LayoutOptions.Center,
			WidthRequest = 30
		};
		worldImage.Behaviors.Add(new IconTintColorBehavior { TintColor = iconTint });
		Grid.SetColumn(worldImage, 0);
		websiteGrid.Children.Add(worldImage);
		var websiteLabel = new Label
		{
			Margin = new Thickness(20, 4, 0, 0),
			FontSize = 17,
			VerticalOptions = LayoutOptions.CenterAndExpand
		};
		websiteLabel.SetBinding(Label.TextProperty, "BranchUrl");
		Grid.SetColumn(websiteLabel, 1);
		websiteGrid.Children.Add(websiteLabel);
		var websiteArrow = new ShapePath
		{
			HeightRequest = 15,
			HorizontalOptions = LayoutOptions.EndAndExpand,
			Rotation = 270,
			WidthRequest = 15
		};
		websiteArrow.SetValue(StyleProperty, GetStaticResource("arrowDown"));
		Grid.SetColumn(websiteArrow, 2);
		websiteGrid.Children.Add(websiteArrow);
		branchLayout.Children.Add(websiteGrid);

		var mailGrid = new Grid
		{
			Padding = new Thickness(15, 0, 15, 0),
			ColumnDefinitions =
			{
				new ColumnDefinition(new GridLength(30)),
				new ColumnDefinition(GridLength.Star),
				new ColumnDefinition(new GridLength(15))
			},
			HeightRequest = 70
		};
		mailGrid.SetValue(BackgroundColorProperty, GetStaticResource("BackgroundColorWhite"));
		mailGrid.SetBinding(IsVisibleProperty, new Binding("BranchMail", converter: (IValueConverter)GetStaticResource("visibilityConverter")));
		var mailTap = new TapGestureRecognizer();
		mailTap.SetBinding(TapGestureRecognizer.CommandProperty, "SendMailCommand");
		mailGrid.GestureRecognizers.Add(mailTap);
		var mailImage = new Image
		{
			Aspect = Aspect.AspectFit,
			HeightRequest = 30,
			HorizontalOptions = LayoutOptions.Center,
			Source = ImageSource.FromFile("mail.png"),
			VerticalOptions = LayoutOptions.Center,
			WidthRequest = 30
		};
		mailImage.Behaviors.Add(new IconTintColorBehavior { TintColor = iconTint });
		Grid.SetColumn(mailImage, 0);
		mailGrid.Children.Add(mailImage);
		var mailLabel = new Label
		{
			Margin = new Thickness(20, 0, 0, 0),
			FontSize = 17,
			VerticalOptions = LayoutOptions.CenterAndExpand
		};
		mailLabel.SetBinding(Label.TextProperty, "BranchMail");
		Grid.SetColumn(mailLabel, 1);
		mailGrid.Children.Add(mailLabel);
		var mailArrow = new ShapePath
		{
			HeightRequest = 15,
			HorizontalOptions = LayoutOptions.EndAndExpand,
			Rotation = 270,
			WidthRequest = 15
		};
		mailArrow.SetValue(StyleProperty, GetStaticResource("arrowDown"));
		Grid.SetColumn(mailArrow, 2);
		mailGrid.Children.Add(mailArrow);
		branchLayout.Children.Add(mailGrid);

		var openingHoursGrid = new Grid { MinimumHeightRequest = 70 };
		openingHoursGrid.SetValue(BackgroundColorProperty, GetStaticResource("BackgroundColorWhite"));
		openingHoursGrid.SetBinding(IsVisibleProperty, "IsOpeningHoursVisible");

		var openingHoursHeader = new Grid
		{
			Margin = new Thickness(15, 0, 15, 0),
			ColumnDefinitions =
			{
				new ColumnDefinition(new GridLength(30)),
				new ColumnDefinition(GridLength.Star),
				new ColumnDefinition(new GridLength(15))
			},
			HeightRequest = 70
		};
		var openingHoursImage = new Image
		{
			Aspect = Aspect.AspectFit,
			HeightRequest = 30,
			HorizontalOptions = LayoutOptions.Center,
			Source = ImageSource.FromFile("schedule.png"),
			VerticalOptions = LayoutOptions.Center,
			WidthRequest = 30
		};
		openingHoursImage.Behaviors.Add(new IconTintColorBehavior { TintColor = iconTint });
		Grid.SetColumn(openingHoursImage, 0);
		openingHoursHeader.Children.Add(openingHoursImage);
		var openingHoursLabel = new Label
		{
			Margin = new Thickness(20, 4, 0, 0),
			FontSize = 17,
			Text = Labels.OpenningHours,
			VerticalOptions = LayoutOptions.Center,
			VerticalTextAlignment = TextAlignment.Start
		};
		Grid.SetColumn(openingHoursLabel, 1);
		openingHoursHeader.Children.Add(openingHoursLabel);
		var openingHoursArrow = new ShapePath
		{
			HeightRequest = 15,
			HorizontalOptions = LayoutOptions.EndAndExpand,
			WidthRequest = 15
		};
		openingHoursArrow.SetValue(StyleProperty, GetStaticResource("arrowDown"));
		openingHoursArrow.Triggers.Add(new DataTrigger(typeof(ShapePath))
		{
			Binding = new Binding("IsExpanded", source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestor, typeof(Expander))),
			Value = "True",
			Setters = { new Setter { Property = RotationProperty, Value = 180d } }
		});
		Grid.SetColumn(openingHoursArrow, 2);
		openingHoursHeader.Children.Add(openingHoursArrow);

		var openingHoursLayout = new VerticalStackLayout
		{
			Padding = new Thickness(30, 0, 0, 0),
			Spacing = 0.3
		};
		openingHoursLayout.SetValue(BackgroundProperty, GetStaticResource("BackgroundColorWhite"));
		openingHoursLayout.SetBinding(BindableLayout.ItemsSourceProperty, "OpeningHours");
		BindableLayout.SetItemTemplate(openingHoursLayout, new DataTemplate(CreateOpeningHoursItem));

		var openingHoursExpander = new Expander
		{
			HorizontalOptions = LayoutOptions.FillAndExpand,
			Header = openingHoursHeader,
			Content = openingHoursLayout
		};
		openingHoursGrid.Children.Add(openingHoursExpander);
		branchLayout.Children.Add(openingHoursGrid);

		mainLayout.Children.Add(branchLayout);

		scrollView.Content = mainLayout;
		refreshView.Content = scrollView;
		Content = refreshView;
	}

	private object GetStaticResource(string key)
	{
		if (Resources.TryGetValue(key, out var value))
			return value;
		// Any key missing from both dictionaries makes the indexer throw.
		return Application.Current!.Resources[key];
	}
}
