/*
 * Grid view whose layout comes from its XAML markup.
 */
namespace ElvoRo.Views;

using ElvoRo.Converter;
using Microsoft.Maui.Controls;

public partial class Serviceplan : Grid
{
    public Serviceplan()
    {
        // Builds the markup's elements; without this the grid stays empty.
        InitializeComponent();
    }
}
