/*
 * Defines a XAML-compiled view with a bindable boolean IsPinDigitVisible property, exposed through
 * a CLR wrapper and handed to a static change callback.
 */
using Microsoft.Maui.Controls.Xaml;

namespace ElvoRo.Views;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class PinDigit
{
    /// <summary>
    /// Defaults to false and binds two-way, so a value set on the control flows back to a bound
    /// source.
    /// </summary>
    public static readonly BindableProperty IsPinDigitVisibleProperty =
        BindableProperty.Create(nameof(IsPinDigitVisible), typeof(bool), typeof(PinDigit), false, BindingMode.TwoWay, propertyChanged: OnIsEnabledPropertyChanged);

    public PinDigit()
    {
        InitializeComponent();
    }

    public bool IsPinDigitVisible
    {
        get => (bool)GetValue(IsPinDigitVisibleProperty);
        set => SetValue(IsPinDigitVisibleProperty, value);
    }
    
    private static void OnIsEnabledPropertyChanged(BindableObject bindable, object oldValue, object newValue)
    {
        var control = (PinDigit)bindable;
        control.IsPinDigitVisible = (bool)newValue;
    }
}
