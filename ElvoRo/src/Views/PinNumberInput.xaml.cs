/*
 * A content view whose string Number property binds two-way by default and starts at "0".
 */
namespace ElvoRo.Views;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class PinNumberInput : ContentView
{
	public static readonly BindableProperty NumberProperty =
	BindableProperty.Create(nameof(Number), typeof(string), typeof(PinNumberInput), "0", BindingMode.TwoWay,
		propertyChanged: OnIsEnabledPropertyChanged);

	public PinNumberInput()
	{
		InitializeComponent();
	}

	public string Number
	{
		get => (string)GetValue(NumberProperty);
		set => SetValue(NumberProperty, value);
	}

	/// <summary>
	/// Sets Number to the value it already holds, so the stored value stays the same and no further
	/// change notification follows.
	/// </summary>
	private static void OnIsEnabledPropertyChanged(BindableObject bindable, object oldValue, object newValue)
	{
		((PinNumberInput)bindable).Number = (string)newValue;
	}
}
