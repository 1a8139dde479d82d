/*
 * Builds, in code, a page that lists the view model's open orders and, below them, its completed
 * orders, inside a scroll view that can be pulled to refresh. Whether the no-data label, the open
 * section and the completed section are shown is bound to flags on the view model. Styles, colours
 * and the page template are looked up by key, on the page first and then in the application.
 */
using ElvoRo.ViewModels;

namespace ElvoRo.Views;

public class MeineAuftraegePage : BaseContentPage<MeineAuftraegeViewModel>
{
	public MeineAuftraegePage()
	{
		this.SetBinding(TitleProperty, nameof(MeineAuftraegeViewModel.Title));
		BackgroundColor = Color.FromArgb("#ECF0F1");
		ControlTemplate = (ControlTemplate)GetStaticResource("CustomPageTemplate");

		Shell.SetFlyoutItemIsVisible(this, true);
		Shell.SetNavBarIsVisible(this, false);
		Shell.SetTabBarIsVisible(this, false);

		var refreshView = new RefreshView();
		// Pulling down runs the view model's RefreshCommand, and IsRefreshing drives the spinner.
		refreshView.SetBinding(Microsoft.Maui.Controls.RefreshView.CommandProperty, nameof(MeineAuftraegeViewModel.RefreshCommand));
		refreshView.SetBinding(Microsoft.Maui.Controls.RefreshView.IsRefreshingProperty, nameof(MeineAuftraegeViewModel.IsRefreshing));

		var currentOrdersHeaderNoDataLabel = new Label
		{
			Text = ElvoRo.Resources.Labels.NoData,
			Padding = new Thickness(15, 30, 15, 30),
			BackgroundColor = (Color)GetStaticResource("BackgroundColorWhite"),
			HorizontalOptions = LayoutOptions.FillAndExpand,
			HorizontalTextAlignment = TextAlignment.Center
		};
		// Shown only while IsNoDataAvailable is true; the view model must keep it consistent with
		// IsDataAvailable.
		currentOrdersHeaderNoDataLabel.SetBinding(IsVisibleProperty, nameof(MeineAuftraegeViewModel.IsNoDataAvailable));

		var currentOrdersHeaderLabel = new Label
		{
			Style = (Style)GetStaticResource("LabelHeader"),
			Text = ElvoRo.Resources.Labels.StateOpen,
			TextTransform = TextTransform.Uppercase
		};

		var headerPartHorizontalLine = new BoxView { Style = (Style)GetStaticResource("HorizontalLine") };

		var currentOrdersPartListView = new VerticalStackLayout
		{
			BackgroundColor = (Color)GetStaticResource("BackgroundColorWhite"),
			Spacing = 0.5
		};
		// With 0.5 spacing, this background shows in the gaps between rows.
		currentOrdersPartListView.SetValue(BackgroundProperty, GetStaticResource("Separator"));
		currentOrdersPartListView.SetBinding(BindableLayout.ItemsSourceProperty, nameof(MeineAuftraegeViewModel.Auftraege));
		// Each bound order is shown by a new Auftrag view whose binding context is that order.
		BindableLayout.SetItemTemplate(currentOrdersPartListView, new DataTemplate(() => new Auftrag()));

		var currentOrdersPart = new VerticalStackLayout
		{
			Children =
				{
					currentOrdersHeaderLabel,
					headerPartHorizontalLine,
					currentOrdersPartListView
				}
		};
		currentOrdersPart.SetBinding(
			IsVisibleProperty,
			nameof(MeineAuftraegeViewModel.IsDataAvailable));

		var formerOrdersHeaderLabel = new Label
		{
			Style = (Style)GetStaticResource("LabelHeader"),
			Text = ElvoRo.Resources.Labels.StateCompleted,
			TextTransform = TextTransform.Uppercase
		};

		var formerOrdersPart = new VerticalStackLayout
		{
			Spacing = 0.5
		};
		formerOrdersPart.SetValue(BackgroundProperty, GetStaticResource("Separator"));
		formerOrdersPart.SetBinding(BindableLayout.ItemsSourceProperty, nameof(MeineAuftraegeViewModel.AuftraegeCompleted));
		BindableLayout.SetItemTemplate(formerOrdersPart, new DataTemplate(() => new Auftrag()));
		// The same flag is bound on the outer container below, so hiding the container also hides
		// its header lines.
		formerOrdersPart.SetBinding(IsVisibleProperty,
			nameof(MeineAuftraegeViewModel.IsOldOrderAvailable));

		var formerOrdersContainer = new VerticalStackLayout
		{
			Children =
			{
				new BoxView { Style = (Style)GetStaticResource("HorizontalLine") },
				formerOrdersHeaderLabel,
				new BoxView { Style = (Style)GetStaticResource("HorizontalLine") },
				formerOrdersPart
			}
		};
		formerOrdersContainer.SetBinding(IsVisibleProperty,
			nameof(MeineAuftraegeViewModel.IsOldOrderAvailable));
		// Nesting the completed section inside the open section means it is hidden whenever
		// IsDataAvailable is false, even if IsOldOrderAvailable is true.
		currentOrdersPart.Children.Add(formerOrdersContainer);

		var mainPart = new VerticalStackLayout
		{
			Children =
			{
				currentOrdersHeaderNoDataLabel,
				currentOrdersPart
			}
		};

		var scrollView = new ScrollView() { Content = mainPart };
		refreshView.Content = scrollView;

		Content = refreshView;
	}

	private object GetStaticResource(string key)
	{
		// A key found in neither dictionary makes the application indexer throw.
		if (Resources.TryGetValue(key, out var value))
			return value;
		return Application.Current.Resources[key];
	}
}
