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

        private SKSurface? _surface;

        /// <summary>
        /// Whether the view has been painted; the phone paints it when it first comes on screen.
        /// </summary>
        public bool IsPainted => _surface != null;

        /// <summary>
        /// Paints at once on a new surface of the view's size (its requested size before it is
        /// laid out; a view that fills the width takes the screen's). Nothing is painted while the
        /// view is hidden or has no height. The surface is not disposed here: an async handler may still draw on
        /// it after PaintSurface returns.
        /// </summary>
        public void InvalidateSurface()
        {
            // A view that is not shown (it or a parent hidden) is painted when the phone shows it.
            for (Element? element = this; element != null; element = element.Parent)
            {
                if (element is VisualElement { IsVisible: false })
                {
                    _surface = null;
                    return;
                }
            }

            var display = DeviceDisplay.Current.MainDisplayInfo;
            var width = (int)(Width > 0 ? Width : WidthRequest > 0 ? WidthRequest : display.Width / display.Density);
            var height = (int)(Height > 0 ? Height : HeightRequest);
            if (width <= 0 || height <= 0)
            {
                return;
            }

            var info = new SKImageInfo(width, height);
            _surface = SKSurface.Create(info);
            PaintSurface?.Invoke(this, new SKPaintSurfaceEventArgs(_surface, info));
        }

        /// <summary>
        /// Saves what the view shows as a PNG file (the phone's screenshot).
        /// </summary>
        public void SaveAsPng(string path)
        {
            using var image = _surface!.Snapshot();
            using var data = image.Encode(SKEncodedImageFormat.Png, 100);
            File.WriteAllBytes(path, data.ToArray());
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
