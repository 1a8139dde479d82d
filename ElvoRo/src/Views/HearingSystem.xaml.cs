/*
 * A Grid-based view whose constructor builds its layout from the paired XAML markup.
 */
using ElvoRo.Models;

namespace ElvoRo.Views;

public partial class HearingSystem : Grid
{
    public HearingSystem()
    {
        InitializeComponent();
    }
}
