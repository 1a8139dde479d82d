/*
 * Code-behind for a Grid view whose XAML is compiled at build time and loaded on construction.
 */
using Microsoft.Maui.Controls.Xaml;

namespace ElvoRo.Views;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class Auftrag : Grid
{
    public Auftrag()
    {
        InitializeComponent();
    }
    /// <summary>
    /// Only forwards to the base, so measure invalidation behaves as in a plain Grid.
    /// </summary>
    protected override void InvalidateMeasure()
    {
        base.InvalidateMeasure();
    }
}
