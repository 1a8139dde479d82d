// Stand-in for CommunityToolkit.Maui (not served here): a layout that docks each child to a side
// of the space left by the children before it.
using Microsoft.Maui.Layouts;

namespace CommunityToolkit.Maui.Layouts;

public enum DockPosition
{
    None,
    Top,
    Bottom,
    Left,
    Right
}

/// <summary>
/// The toolkit's DockLayout also has HorizontalSpacing and VerticalSpacing properties. This stub
/// has neither, so it leaves no gap between docked children.
/// </summary>
public class DockLayout : Layout
{
    public static readonly BindableProperty DockPositionProperty =
        BindableProperty.CreateAttached("DockPosition", typeof(DockPosition), typeof(DockLayout), DockPosition.None,
            propertyChanged: (b, _, _) => ((b as Element)?.Parent as DockLayout)?.InvalidateMeasure());

    public static readonly BindableProperty ShouldExpandLastChildProperty =
        BindableProperty.Create(nameof(ShouldExpandLastChild), typeof(bool), typeof(DockLayout), true,
            propertyChanged: (b, _, _) => ((DockLayout)b).InvalidateMeasure());

    public static DockPosition GetDockPosition(BindableObject view) => (DockPosition)view.GetValue(DockPositionProperty);

    public static void SetDockPosition(BindableObject view, DockPosition value) => view.SetValue(DockPositionProperty, value);

    public bool ShouldExpandLastChild
    {
        get => (bool)GetValue(ShouldExpandLastChildProperty);
        set => SetValue(ShouldExpandLastChildProperty, value);
    }

    protected override ILayoutManager CreateLayoutManager() => new DockLayoutManager(this);

    private sealed class DockLayoutManager(DockLayout layout) : LayoutManager(layout)
    {
        public override Size Measure(double widthConstraint, double heightConstraint)
        {
            var padding = layout.Padding;
            double usedWidth = 0, usedHeight = 0, width = 0, height = 0;
            foreach (var child in layout.Where(c => c.Visibility != Visibility.Collapsed))
            {
                var size = child.Measure(Math.Max(0, widthConstraint - padding.HorizontalThickness - usedWidth),
                                         Math.Max(0, heightConstraint - padding.VerticalThickness - usedHeight));
                switch (GetDockPosition((BindableObject)child))
                {
                    case DockPosition.Top:
                    case DockPosition.Bottom:
                        width = Math.Max(width, usedWidth + size.Width);
                        usedHeight += size.Height;
                        break;
                    case DockPosition.Left:
                    case DockPosition.Right:
                        height = Math.Max(height, usedHeight + size.Height);
                        usedWidth += size.Width;
                        break;
                    default:
                        width = Math.Max(width, usedWidth + size.Width);
                        height = Math.Max(height, usedHeight + size.Height);
                        break;
                }
            }
            return new Size(Math.Max(width, usedWidth) + padding.HorizontalThickness,
                            Math.Max(height, usedHeight) + padding.VerticalThickness);
        }

        public override Size ArrangeChildren(Rect bounds)
        {
            var free = new Rect(bounds.X + layout.Padding.Left, bounds.Y + layout.Padding.Top,
                                Math.Max(0, bounds.Width - layout.Padding.HorizontalThickness),
                                Math.Max(0, bounds.Height - layout.Padding.VerticalThickness));
            var children = layout.Where(c => c.Visibility != Visibility.Collapsed).ToList();
            for (var i = 0; i < children.Count; i++)
            {
                var child = children[i];
                var size = child.DesiredSize;
                if (layout.ShouldExpandLastChild && i == children.Count - 1)
                {
                    child.Arrange(free);
                    break;
                }
                switch (GetDockPosition((BindableObject)child))
                {
                    case DockPosition.Top:
                        child.Arrange(new Rect(free.X, free.Y, free.Width, size.Height));
                        free = new Rect(free.X, free.Y + size.Height, free.Width, Math.Max(0, free.Height - size.Height));
                        break;
                    case DockPosition.Bottom:
                        child.Arrange(new Rect(free.X, free.Bottom - size.Height, free.Width, size.Height));
                        free = new Rect(free.X, free.Y, free.Width, Math.Max(0, free.Height - size.Height));
                        break;
                    case DockPosition.Left:
                        child.Arrange(new Rect(free.X, free.Y, size.Width, free.Height));
                        free = new Rect(free.X + size.Width, free.Y, Math.Max(0, free.Width - size.Width), free.Height);
                        break;
                    case DockPosition.Right:
                        child.Arrange(new Rect(free.Right - size.Width, free.Y, size.Width, free.Height));
                        free = new Rect(free.X, free.Y, Math.Max(0, free.Width - size.Width), free.Height);
                        break;
                    default:
                        child.Arrange(free);
                        break;
                }
            }
            return bounds.Size;
        }
    }
}
