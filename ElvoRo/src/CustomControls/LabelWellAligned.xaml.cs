/*
 * Code-behind for a ContentView that exposes a Text string and two Style values as bindable
 * properties, so XAML using the control can bind or set them.
 */
namespace ElvoRo.CustomControls
{
    public partial class LabelWellAligned : ContentView
    {
        public LabelWellAligned()
        {
            // Loads the control's XAML markup; it must run before any element named there is used.
            InitializeComponent();
        }

        public static readonly BindableProperty SpanStyleProperty = BindableProperty.Create(nameof(SpanStyle), typeof(Style), typeof(Span));
        public Style SpanStyle
        {
            get => (Style)GetValue(SpanStyleProperty);
            set => SetValue(SpanStyleProperty, value);
        }

        /// <summary>
        /// The Alignement spelling is part of the property name, so XAML must use it as written.
        /// </summary>
        public static readonly BindableProperty SpanStyleForAlignementProperty = BindableProperty.Create(nameof(SpanStyleForAlignement), typeof(Style), typeof(LabelWellAligned));
        public Style SpanStyleForAlignement
        {
            get => (Style)GetValue(SpanStyleForAlignementProperty);
            set => SetValue(SpanStyleForAlignementProperty, value);
        }

        public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(LabelWellAligned));
        public string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }
    }
}
