/*
 * A .NET MAUI content view wraps an entry with bindable colour, placeholder, length, read-only and
 * text properties, and runs validation through a ValidationCommand. When the view loads, it hooks
 * the command's result callback so that each reported result updates IsValid. Each text change
 * runs the command asynchronously, but only when ShouldValidate is on and the view is not
 * read-only.
 */
using ElvoRo.Utils;

namespace ElvoRo.CustomControls;

public partial class EntryWithValidation : ContentView
{
    /// <summary>
    /// Last result reported by the command; starts true so the view reads as valid before any
    /// validation has run.
    /// </summary>
    private bool _isValid = true;
    public static readonly BindableProperty EditorBackgroundColorProperty =
        BindableProperty.Create(
            nameof(EditorBackgroundColor),
            typeof(Color),
            typeof(EntryWithValidation),
            defaultValue: Colors.White,
            defaultBindingMode: BindingMode.TwoWay);

    public Color EditorBackgroundColor
    {
        get => (Color)GetValue(EditorBackgroundColorProperty);
        set => SetValue(EditorBackgroundColorProperty, value);
    }

    public static readonly BindableProperty PlaceholderProperty =
        BindableProperty.Create(
            nameof(Placeholder),
            typeof(string),
            typeof(EntryWithValidation),
            defaultValue: string.Empty,
            defaultBindingMode: BindingMode.TwoWay);

    public string Placeholder
    {
        get => (string)GetValue(PlaceholderProperty);
        set => SetValue(PlaceholderProperty, value);
    }

    /// <summary>
    /// Caps input at 50 characters unless a binding or setter supplies another value.
    /// </summary>
    public static readonly BindableProperty MaxLengthProperty =
        BindableProperty.Create(nameof(MaxLength), typeof(int), typeof(EntryWithValidation), defaultValue: 50, BindingMode.OneWay);

    public int MaxLength
    {
        get => (int)GetValue(MaxLengthProperty);
        set => SetValue(MaxLengthProperty, value);
    }

    public static readonly BindableProperty IsReadonlyProperty =
        BindableProperty.Create(nameof(IsReadonly), typeof(bool), typeof(EntryWithValidation));

    public bool IsReadonly
    {
        get => (bool)GetValue(IsReadonlyProperty);
        set => SetValue(IsReadonlyProperty, value);
    }

    public static readonly BindableProperty ShouldValidateProperty =
        BindableProperty.Create(nameof(ShouldValidate), typeof(bool), typeof(EntryWithValidation));

    public bool ShouldValidate
    {
        get => (bool)GetValue(ShouldValidateProperty);
        set => SetValue(ShouldValidateProperty, value);
    }

    public static readonly BindableProperty TextProperty =
        BindableProperty.Create(
            nameof(Text),
            typeof(string),
            typeof(EntryWithValidation));

    public string Text
    {
        get => (string)GetValue(TextProperty);
        set => SetValue(TextProperty, value);
    }

    public static readonly BindableProperty ValidateCommandProperty =
        BindableProperty.Create(
            nameof(ValidateCommand),
            typeof(ValidationCommand),
            typeof(EntryWithValidation));

    public ValidationCommand ValidateCommand
    {
        get => (ValidationCommand)GetValue(ValidateCommandProperty);
        set => SetValue(ValidateCommandProperty, value);
    }

    /// <summary>
    /// Reports true whenever ShouldValidate is off, whatever the stored result: with ShouldValidate
    /// false and _isValid false, the getter returns true.
    /// </summary>
    public bool IsValid
    {
        get => !ShouldValidate || _isValid;
        set
        {
            // Raises PropertyChanged only when the stored result actually changes, so repeated
            // identical results stay silent.
            if (_isValid == value)
            {
                return;
            }

            _isValid = value;
            OnPropertyChanged();
        }
    }

    public EntryWithValidation()
    {
        InitializeComponent();

        Loaded += EntryWithValidation_Loaded;
    }

    /// <summary>
    /// Attaches the callback only if the command has none yet; if another delegate is already set,
    /// it is kept and this view's IsValid will not follow the command.
    /// </summary>
    private void EntryWithValidation_Loaded(object sender, EventArgs e)
    {
        if (ValidateCommand == null || ValidateCommand.ValidationResultChanged != null)
        {
            return;
        }

        ValidateCommand.ValidationResultChanged = isValid => IsValid = isValid;
    }

    /// <summary>
    /// Results come back through the callback attached on load rather than from the awaited call.
    /// </summary>
    private async void Entry_TextChanged(object sender, TextChangedEventArgs e)
    {
        if (ValidateCommand == null || ShouldValidate == false || IsReadonly == true)
        {
            return;
        }

        await ValidateCommand.ExecuteAsync();
    }
}
