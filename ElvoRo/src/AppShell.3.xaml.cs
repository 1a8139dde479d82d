/*
 * Sets up the app shell: after the XAML is loaded, it registers a route for the child page and
 * replaces the flyout item template with one built in code. Each flyout row is an icon and a title
 * side by side, above a thin separator. The icon source is converted from the item's Title, and
 * its tint follows a color bound on the current Application. Colors and the converter are looked
 * up in the shell's resources first, then in the application's.
 */
using CommunityToolkit.Maui.Behaviors;
using ElvoRo.Helpers;
using ElvoRo.Views;

namespace ElvoRo
{
	public partial class AppShell : Shell
	{
		public AppShell()
		{
			InitializeComponent();
			InitializeAppShellRoutes();
			// Set after InitializeComponent, so it overrides any item template set in the XAML.
			ItemTemplate = CreateFlyoutItemTemplate();
		}

		private void InitializeAppShellRoutes()
		{
			Routing.RegisterRoute("parentPage/childPage", typeof(ChildPage));
		}

		private DataTemplate CreateFlyoutItemTemplate()
		{
			// The factory runs each time the template is instantiated, so every flyout item gets
			// its own controls and tint behavior.
			return new DataTemplate(() =>
			{
				var application = Application.Current;

				var itemLayout = new HorizontalStackLayout();
				itemLayout.SetValue(VisualElement.BackgroundColorProperty, FindStaticResource("BackgroundColorWhite"));

				var icon = new Image
				{
					Margin = new Thickness(15, 5, 15, 5),
					Aspect = Aspect.AspectFit,
					HeightRequest = 36,
					HorizontalOptions = LayoutOptions.Start
				};
				// If the converter resource is missing, the cast yields null and the Title is
				// bound without conversion.
				icon.SetBinding(Image.SourceProperty, new Binding("Title", converter: (IValueConverter)FindStaticResource("flyoutMenuIconToSvgConverter")));
				icon.VerticalOptions = LayoutOptions.CenterAndExpand;
				icon.WidthRequest = 25;

				var tintBehavior = new IconTintColorBehavior();
				tintBehavior.SetBinding(IconTintColorBehavior.TintColorProperty, new Binding("CustomizationService.ButtonIconColor", source: application));
				icon.Behaviors.Add(tintBehavior);
				itemLayout.Children.Add(icon);

				var title = new Label
				{
					Margin = new Thickness(0, 5, 0, 0),
					FontSize = 16
				};
				title.SetBinding(Label.TextProperty, new Binding("Title"));
				title.SetValue(Label.TextColorProperty, FindStaticResource("UnactiveItemColor"));
				title.VerticalOptions = LayoutOptions.CenterAndExpand;
				title.VerticalTextAlignment = TextAlignment.Center;
				itemLayout.Children.Add(title);

				var container = new VerticalStackLayout();
				container.Children.Add(itemLayout);

				var separator = new BoxView
				{
					HeightRequest = 0.5,
					HorizontalOptions = LayoutOptions.Fill
				};
				separator.SetValue(BoxView.ColorProperty, FindStaticResource("Separator"));
				container.Children.Add(separator);

				return container;
			});
		}

		private object FindStaticResource(string key)
		{
			if (Resources.TryGetValue(key, out var value))
				return value;
			// Shell resources take precedence. Returns null when neither dictionary has the key or
			// there is no current application.
			return Application.Current?.Resources.TryGetValue(key, out value) == true ? value : null;
		}
	}
}
