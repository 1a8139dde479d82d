/*
 * Builds the page's view tree in code: a pull-to-refresh scroll view holding a no-data label or
 * contact rows, each row's visibility driven through the visibility converter by its bound value.
 */
#pragma warning disable
using CommunityToolkit.Maui.Behaviors;
using CommunityToolkit.Maui.Views;
using ElvoRo.Converter;
using ElvoRo.Resources;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Internals;
using Microsoft.Maui.Graphics;
using System.Diagnostics.CodeAnalysis;
using ShapePath = Microsoft.Maui.Controls.Shapes.Path;

namespace ElvoRo.Views;

public partial class MeineFilialePage : BaseContentPage<ElvoRo.ViewModels.MeineFilialeViewModel> {

	/// <summary>
	/// Registered in the page's name scope as "scrollView", so lookups by that name find this
	/// instance.
	/// </summary>
	private ScrollView scrollView;

	[MemberNotNull(nameof(scrollView))]
	private void InitializeComponent() {
		object StaticResource(string key) =>
			Resources.TryGetValue(key, out var value) ? value : Application.Current.Resources[key];

		var refreshView = new RefreshView();
		scrollView = new ScrollView();
		var content = new VerticalStackLayout();

		var nameScope = NameScope.GetNameScope(this) ?? new NameScope();
		NameScope.SetNameScope(this, nameScope);
		nameScope.RegisterName("scrollView", scrollView);
		if (scrollView.StyleId == null) {
			scrollView.StyleId = "scrollView";
		}

		var resources = new ResourceDictionary();
		var visibilityConverter = new ElvoRo.Converter.VisibilityConverter();
		resources.Add("visibilityConverter", visibilityConverter);
		this.Resources = resources;

		SetBinding(Page.TitleProperty, new Binding("Title"));
		this.SetValue(VisualElement.BackgroundColorProperty, Color.FromRgba("#ecf0f1"));
		this.SetValue(TemplatedPage.ControlTemplateProperty, StaticResource("CustomPageTemplate"));
		SetValue(Shell.FlyoutItemIsVisibleProperty, true);
		SetValue(Shell.NavBarIsVisibleProperty, false);
		SetValue(Shell.TabBarIsVisibleProperty, false);
		this.Resources = resources;

		refreshView.SetBinding(RefreshView.CommandProperty, new Binding("RefreshCommand"));
		refreshView.SetBinding(RefreshView.IsRefreshingProperty, new Binding("IsRefreshing"));

		var noLabel = new Label();
		noLabel.SetValue(Label.PaddingProperty, new Thickness(15, 30, 15, 30));
		noLabel.SetValue(VisualElement.BackgroundColorProperty, StaticResource("BackgroundColorWhite"));
		noLabel.SetValue(View.HorizontalOptionsProperty, LayoutOptions.FillAndExpand);
		noLabel.SetValue(Label.HorizontalTextAlignmentProperty, TextAlignment.Center);
		noLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsNoDataAvailable"));
		noLabel.SetValue(Label.TextProperty, Labels.NoData);
		content.Children.Add(noLabel);

		var dataStack = new VerticalStackLayout();
		dataStack.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsDataAvailable"));

		var contactHeader = new Label();
		contactHeader.SetValue(VisualElement.StyleProperty, StaticResource("LabelHeader"));
		contactHeader.SetValue(Label.TextProperty, Labels.Contact);
		dataStack.Children.Add(contactHeader);

		var horizontalLine = new BoxView();
		horizontalLine.SetValue(VisualElement.StyleProperty, StaticResource("HorizontalLine"));
		dataStack.Children.Add(horizontalLine);

		var stack = new StackLayout();
		stack.SetValue(View.HorizontalOptionsProperty, LayoutOptions.FillAndExpand);
		stack.SetValue(StackBase.SpacingProperty, 2.0);
		stack.SetValue(View.VerticalOptionsProperty, LayoutOptions.FillAndExpand);

		var nameStack = new HorizontalStackLayout();
		nameStack.SetValue(Microsoft.Maui.Controls.Layout.PaddingProperty, new Thickness(15, 0, 15, 0));
		nameStack.SetValue(VisualElement.BackgroundProperty, Brush.White);
		nameStack.SetValue(VisualElement.BackgroundColorProperty, StaticResource("BackgroundColorWhite"));
		nameStack.SetValue(VisualElement.HeightRequestProperty, 70.0);
		var homeImage = new Image();
		homeImage.SetValue(Image.AspectProperty, Aspect.AspectFit);
		homeImage.SetValue(VisualElement.HeightRequestProperty, 30.0);
		homeImage.SetValue(View.HorizontalOptionsProperty, LayoutOptions.Center);
		homeImage.SetValue(Image.SourceProperty, ImageSource.FromFile("home.png"));
		homeImage.SetValue(View.VerticalOptionsProperty, LayoutOptions.Center);
		homeImage.SetValue(VisualElement.WidthRequestProperty, 30.0);
		homeImage.Behaviors.Add(new IconTintColorBehavior { TintColor = Color.FromRgba("#757575") });
		nameStack.Children.Add(homeImage);
		var name = new Label();
		name.SetValue(View.MarginProperty, new Thickness(20, 4, 0, 0));
		name.SetValue(Label.FontSizeProperty, 17.0);
		name.SetBinding(Label.TextProperty, new Binding("Name"));
		name.SetValue(View.VerticalOptionsProperty, LayoutOptions.CenterAndExpand);
		nameStack.Children.Add(name);
		stack.Children.Add(nameStack);

		var addressStack = new HorizontalStackLayout();
		addressStack.SetValue(Microsoft.Maui.Controls.Layout.PaddingProperty, new Thickness(15, 0, 15, 0));
		addressStack.SetValue(VisualElement.BackgroundProperty, Brush.White);
		addressStack.SetValue(VisualElement.BackgroundColorProperty, StaticResource("BackgroundColorWhite"));
		addressStack.SetValue(VisualElement.HeightRequestProperty, 70.0);
		addressStack.SetBinding(VisualElement.IsVisibleProperty, new Binding("Address", converter: visibilityConverter));
		var mapsImage = new Image();
		mapsImage.SetValue(Image.AspectProperty, Aspect.AspectFit);
		mapsImage.SetValue(VisualElement.HeightRequestProperty, 30.0);
		mapsImage.SetValue(View.HorizontalOptionsProperty, LayoutOptions.Center);
		mapsImage.SetValue(Image.SourceProperty, ImageSource.FromFile("maps.png"));
		mapsImage.SetValue(View.VerticalOptionsProperty, LayoutOptions.Center);
		mapsImage.SetValue(VisualElement.WidthRequestProperty, 30.0);
		mapsImage.Behaviors.Add(new IconTintColorBehavior { TintColor = Color.FromRgba("#757575") });
		addressStack.Children.Add(mapsImage);
		var address = new Label();
		address.SetValue(View.MarginProperty, new Thickness(20, 4, 0, 0));
		address.SetValue(Label.FontSizeProperty, 17.0);
		address.SetBinding(Label.TextProperty, new Binding("Address"));
		address.SetValue(View.VerticalOptionsProperty, LayoutOptions.CenterAndExpand);
		addressStack.Children.Add(address);
		stack.Children.Add(addressStack);

		var phoneStack = new Grid();
		phoneStack.SetValue(Microsoft.Maui.Controls.Layout.PaddingProperty, new Thickness(15, 0, 15, 0));
		phoneStack.SetValue(VisualElement.BackgroundColorProperty, StaticResource("BackgroundColorWhite"));
		phoneStack.SetValue(Grid.ColumnDefinitionsProperty, new ColumnDefinitionCollection {
			new ColumnDefinition(new GridLength(30, GridUnitType.Absolute)),
			new ColumnDefinition(GridLength.Star),
			new ColumnDefinition(new GridLength(15, GridUnitType.Absolute)),
		});
		phoneStack.SetValue(VisualElement.HeightRequestProperty, 70.0);
		phoneStack.SetBinding(VisualElement.IsVisibleProperty, new Binding("PhoneNumber", converter: visibilityConverter));
		var tapCall = new TapGestureRecognizer();
		tapCall.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("CallPhoneNumberCommand"));
		phoneStack.GestureRecognizers.Add(tapCall);
		var callImage = new Image();
		callImage.SetValue(Grid.ColumnProperty, 0);
		callImage.SetValue(Image.AspectProperty, Aspect.AspectFit);
		callImage.SetValue(View.HorizontalOptionsProperty, LayoutOptions.Center);
		callImage.SetValue(Image.SourceProperty, ImageSource.FromFile("call.png"));
		callImage.SetValue(View.VerticalOptionsProperty, LayoutOptions.Center);
		callImage.SetValue(VisualElement.WidthRequestProperty, 30.0);
		callImage.Behaviors.Add(new IconTintColorBehavior { TintColor = Color.FromRgba("#757575") });
		phoneStack.Children.Add(callImage);
		var phone = new Label();
		phone.SetValue(Grid.ColumnProperty, 1);
		phone.SetValue(View.MarginProperty, new Thickness(20, 4, 0, 0));
		phone.SetValue(Label.FontSizeProperty, 17.0);
		phone.SetBinding(Label.TextProperty, new Binding("PhoneNumber"));
		phone.SetValue(View.VerticalOptionsProperty, LayoutOptions.CenterAndExpand);
		phoneStack.Children.Add(phone);
		var arrow = new ShapePath();
		arrow.SetValue(Grid.ColumnProperty, 2);
		arrow.SetValue(VisualElement.HeightRequestProperty, 15.0);
		arrow.SetValue(View.HorizontalOptionsProperty, LayoutOptions.EndAndExpand);
		arrow.SetValue(VisualElement.RotationProperty, 270.0);
		arrow.SetValue(VisualElement.StyleProperty, StaticResource("arrowDown"));
		arrow.SetValue(VisualElement.WidthRequestProperty, 15.0);
		phoneStack.Children.Add(arrow);
		stack.Children.Add(phoneStack);

		var websiteStack = new Grid();
		websiteStack.SetValue(Microsoft.Maui.Controls.Layout.PaddingProperty, new Thickness(15, 0, 15, 0));
		websiteStack.SetValue(VisualElement.BackgroundColorProperty, StaticResource("BackgroundColorWhite"));
		websiteStack.SetValue(Grid.ColumnDefinitionsProperty, new ColumnDefinitionCollection {
			new ColumnDefinition(new GridLength(30, GridUnitType.Absolute)),
			new ColumnDefinition(GridLength.Star),
			new ColumnDefinition(new GridLength(15, GridUnitType.Absolute)),
		});
		websiteStack.SetValue(VisualElement.HeightRequestProperty, 70.0);
		websiteStack.SetBinding(VisualElement.IsVisibleProperty, new Binding("Website", converter: visibilityConverter));
		var tapWebsite = new TapGestureRecognizer();
		tapWebsite.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("OpenWebsiteCommand"));
		websiteStack.GestureRecognizers.Add(tapWebsite);
		var websiteImage = new Image();
		websiteImage.SetValue(Grid.ColumnProperty, 0);
		websiteImage.SetValue(Image.AspectProperty, Aspect.AspectFit);
		websiteImage.SetValue(VisualElement.HeightRequestProperty, 30.0);
		websiteImage.SetValue(View.HorizontalOptionsProperty, LayoutOptions.Center);
		websiteImage.SetValue(Image.SourceProperty, ImageSource.FromFile("world.png"));
		websiteImage.SetValue(View.VerticalOptionsProperty, LayoutOptions.Center);
		websiteImage.SetValue(VisualElement.WidthRequestProperty, 30.0);
		websiteImage.Behaviors.Add(new IconTintColorBehavior { TintColor = Color.FromRgba("#757575") });
		websiteStack.Children.Add(websiteImage);
		var website = new Label();
		website.SetValue(Grid.ColumnProperty, 1);
		website.SetValue(View.MarginProperty, new Thickness(20, 4, 0, 0));
		website.SetValue(Label.FontSizeProperty, 17.0);
		website.SetBinding(Label.TextProperty, new Binding("Website"));
		website.SetValue(View.VerticalOptionsProperty, LayoutOptions.CenterAndExpand);
		websiteStack.Children.Add(website);
		var arrowWeb = new ShapePath();
		arrowWeb.SetValue(Grid.ColumnProperty, 2);
		arrowWeb.SetValue(VisualElement.HeightRequestProperty, 15.0);
		arrowWeb.SetValue(View.HorizontalOptionsProperty, LayoutOptions.EndAndExpand);
		arrowWeb.SetValue(VisualElement.RotationProperty, 270.0);
		arrowWeb.SetValue(VisualElement.StyleProperty, StaticResource("arrowDown"));
		arrowWeb.SetValue(VisualElement.WidthRequestProperty, 15.0);
		websiteStack.Children.Add(arrowWeb);
		stack.Children.Add(websiteStack);

		var mailStack = new Grid();
		mailStack.SetValue(Microsoft.Maui.Controls.Layout.PaddingProperty, new Thickness(15, 0, 15, 0));
		mailStack.SetValue(VisualElement.BackgroundColorProperty, StaticResource("BackgroundColorWhite"));
		mailStack.SetValue(Grid.ColumnDefinitionsProperty, new ColumnDefinitionCollection {
			new ColumnDefinition(new GridLength(30, GridUnitType.Absolute)),
			new ColumnDefinition(GridLength.Star),
			new ColumnDefinition(new GridLength(15, GridUnitType.Absolute)),
		});
		mailStack.SetValue(VisualElement.HeightRequestProperty, 70.0);
		mailStack.SetBinding(VisualElement.IsVisibleProperty, new Binding("Mail", converter: visibilityConverter));
		var tapMail = new TapGestureRecognizer();
		tapMail.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("SendMailCommand"));
		mailStack.GestureRecognizers.Add(tapMail);
		var mailImage = new Image();
		mailImage.SetValue(Grid.ColumnProperty, 0);
		mailImage.SetValue(Image.AspectProperty, Aspect.AspectFit);
		mailImage.SetValue(VisualElement.HeightRequestProperty, 30.0);
		mailImage.SetValue(View.HorizontalOptionsProperty, LayoutOptions.Center);
		mailImage.SetValue(Image.SourceProperty, ImageSource.FromFile("mail.png"));
		mailImage.SetValue(View.VerticalOptionsProperty, LayoutOptions.Center);
		mailImage.SetValue(VisualElement.WidthRequestProperty, 30.0);
		mailImage.Behaviors.Add(new IconTintColorBehavior { TintColor = Color.FromRgba("#757575") });
		mailStack.Children.Add(mailImage);
		var mail = new Label();
		mail.SetValue(Grid.ColumnProperty, 1);
		mail.SetValue(View.MarginProperty, new Thickness(20, 0, 0, 0));
		mail.SetValue(Label.FontSizeProperty, 17.0);
		mail.SetBinding(Label.TextProperty, new Binding("Mail"));
		mail.SetValue(View.VerticalOptionsProperty, LayoutOptions.CenterAndExpand);
		mailStack.Children.Add(mail);
		var arrowMail = new ShapePath();
		arrowMail.SetValue(Grid.ColumnProperty, 2);
		arrowMail.SetValue(VisualElement.HeightRequestProperty, 15.0);
		arrowMail.SetValue(View.HorizontalOptionsProperty, LayoutOptions.EndAndExpand);
		arrowMail.SetValue(VisualElement.RotationProperty, 270.0);
		arrowMail.SetValue(VisualElement.StyleProperty, StaticResource("arrowDown"));
		arrowMail.SetValue(VisualElement.WidthRequestProperty, 15.0);
		mailStack.Children.Add(arrowMail);
		stack.Children.Add(mailStack);

		var openingHoursMainStack = new Grid();
		openingHoursMainStack.SetValue(View.MarginProperty, new Thickness(0, 0, 0, 15));
		openingHoursMainStack.SetValue(VisualElement.BackgroundColorProperty, StaticResource("BackgroundColorWhite"));
		openingHoursMainStack.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsOpeningHoursVisible"));
		openingHoursMainStack.SetValue(VisualElement.MinimumHeightRequestProperty, 70.0);

		var openingHours = new Expander();
		openingHours.ExpandedChanged += Expander_ExpandedChanged;
		openingHours.SetValue(View.HorizontalOptionsProperty, LayoutOptions.FillAndExpand);
		openingHours.SetBinding(Expander.IsExpandedProperty, new Binding("IsExpanded", BindingMode.OneTime));

		var expanderHeader = new Grid();
		expanderHeader.SetValue(View.MarginProperty, new Thickness(15, 0, 15, 0));
		expanderHeader.SetValue(Grid.ColumnDefinitionsProperty, new ColumnDefinitionCollection {
			new ColumnDefinition(new GridLength(30, GridUnitType.Absolute)),
			new ColumnDefinition(GridLength.Star),
			new ColumnDefinition(new GridLength(15, GridUnitType.Absolute)),
		});
		expanderHeader.SetValue(VisualElement.HeightRequestProperty, 70.0);
		var openingHoursImage = new Image();
		openingHoursImage.SetValue(Grid.ColumnProperty, 0);
		openingHoursImage.SetValue(Image.AspectProperty, Aspect.AspectFit);
		openingHoursImage.SetValue(VisualElement.HeightRequestProperty, 35.0);
		openingHoursImage.SetValue(View.HorizontalOptionsProperty, LayoutOptions.Center);
		openingHoursImage.SetValue(Image.SourceProperty, ImageSource.FromFile("schedule.png"));
		openingHoursImage.SetValue(View.VerticalOptionsProperty, LayoutOptions.Center);
		openingHoursImage.SetValue(VisualElement.WidthRequestProperty, 35.0);
		openingHoursImage.Behaviors.Add(new IconTintColorBehavior { TintColor = Color.FromRgba("#757575") });
		expanderHeader.Children.Add(openingHoursImage);
		var labelOpeningHours = new Label();
		labelOpeningHours.SetValue(Grid.ColumnProperty, 1);
		labelOpeningHours.SetValue(View.MarginProperty, new Thickness(20, 4, 0, 0));
		labelOpeningHours.SetValue(Label.FontSizeProperty, 17.0);
		labelOpeningHours.SetValue(Label.TextProperty, Labels.OpenningHours);
		labelOpeningHours.SetValue(View.VerticalOptionsProperty, LayoutOptions.Center);
		labelOpeningHours.SetValue(Label.VerticalTextAlignmentProperty, TextAlignment.Start);
		expanderHeader.Children.Add(labelOpeningHours);
		var arrowOpeningHours = new ShapePath();
		arrowOpeningHours.SetValue(Grid.ColumnProperty, 2);
		arrowOpeningHours.SetValue(VisualElement.HeightRequestProperty, 15.0);
		arrowOpeningHours.SetValue(View.HorizontalOptionsProperty, LayoutOptions.EndAndExpand);
		arrowOpeningHours.SetValue(VisualElement.StyleProperty, StaticResource("arrowDown"));
		arrowOpeningHours.SetValue(VisualElement.WidthRequestProperty, 15.0);
		var arrowTrigger = new DataTrigger(typeof(ShapePath)) {
			Binding = new Binding("IsExpanded", source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestor, typeof(Expander))),
			Value = "True",
		};
		arrowTrigger.Setters.Add(new Setter { Property = VisualElement.RotationProperty, Value = 180.0 });
		arrowOpeningHours.Triggers.Add(arrowTrigger);
		expanderHeader.Children.Add(arrowOpeningHours);
		openingHours.SetValue(Expander.HeaderProperty, expanderHeader);

		var openingHoursStack = new VerticalStackLayout();
		openingHoursStack.SetValue(Microsoft.Maui.Controls.Layout.PaddingProperty, new Thickness(30, 0, 0, 0));
		openingHoursStack.SetValue(VisualElement.BackgroundProperty, StaticResource("BackgroundColorWhite"));
		openingHoursStack.SetBinding(BindableLayout.ItemsSourceProperty, new Binding("OpeningHours"));
		openingHoursStack.SetValue(StackBase.SpacingProperty, 0.3);
		openingHoursStack.SetValue(BindableLayout.ItemTemplateProperty, new DataTemplate(() => {
			var root = new VerticalStackLayout();
			root.SetValue(Microsoft.Maui.Controls.Layout.PaddingProperty, new Thickness(15, 0, 0, 0));
			root.SetValue(VisualElement.StyleProperty, StaticResource("FullStack"));
			var day = new Label { FontFamily = "PoppinsBoldFont", FontSize = 14, WidthRequest = 30 };
			day.SetBinding(Label.TextProperty, new Binding("DayOfWeek"));
			var hours = new Label { FontSize = 14 };
			hours.SetBinding(Label.TextProperty, new Binding("Hours"));
			root.Children.Add(new HorizontalStackLayout { Children = { day, hours } });
			return root;
		}));
		openingHours.SetValue(Expander.ContentProperty, openingHoursStack);
		openingHoursMainStack.Children.Add(openingHours);
		stack.Children.Add(openingHoursMainStack);

		dataStack.Children.Add(stack);
		content.Children.Add(dataStack);
		scrollView.Content = content;
		refreshView.SetValue(ContentView.ContentProperty, scrollView);
		this.SetValue(ContentPage.ContentProperty, refreshView);
	}
}
