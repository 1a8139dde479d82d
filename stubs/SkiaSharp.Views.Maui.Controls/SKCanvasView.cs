// Stand-in for SkiaSharp.Views.Maui.Controls (its views need a platform): a view that hands a
// real SkiaSharp surface of its size to PaintSurface whenever it is sized or invalidated.
namespace SkiaSharp.Views.Maui.Controls
{
    public class SKCanvasView : View
    {
        public SKCanvasView()
        {
            SizeChanged += (_, _) => InvalidateSurface();
        }

        public event EventHandler<SKPaintSurfaceEventArgs>? PaintSurface;

        /// <summary>
        /// Paints at once on a new surface of the view's size (its requested size before it is
        /// laid out). Nothing is painted while the view has no size. The surface is not disposed
        /// here: an async handler may still draw on it after PaintSurface returns.
        /// </summary>
        public void InvalidateSurface()
        {
            var width = (int)(Width > 0 ? Width : WidthRequest);
            var height = (int)(Height > 0 ? Height : HeightRequest);
            if (width <= 0 || height <= 0)
            {
                return;
            }

            var info = new SKImageInfo(width, height);
            var surface = SKSurface.Create(info);
            PaintSurface?.Invoke(this, new SKPaintSurfaceEventArgs(surface, info));
        }
    }
}

namespace SkiaSharp.Views.Maui
{
    public class SKPaintSurfaceEventArgs(SKSurface surface, SKImageInfo info) : EventArgs
    {
        public SKSurface Surface { get; } = surface;

        public SKImageInfo Info { get; } = info;
    }
}

namespace SkiaSharp.Views.Maui.Controls.Hosting
{
    public static class AppHostBuilderExtensions
    {
        /// <summary>
        /// The canvas view paints without a handler, so there is nothing to register.
        /// </summary>
        public static MauiAppBuilder UseSkiaSharp(this MauiAppBuilder builder) => builder;
    }
}
