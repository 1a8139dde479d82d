/*
 * Rasterizes SVG bytes into a PNG ImageSource for binding. SKSvg parses the data, the picture is
 * drawn onto a transparent surface sized to its cull rectangle, and the snapshot is PNG-encoded
 * into a memory stream. Values that are not byte arrays convert to null.
 */
using System.Globalization;
using SkiaSharp;
using SkiaSharp.Extended.Svg;

namespace ElvoRo.Converter;

public class ByteArrayToSvgConverter : IValueConverter
{
    public static ImageSource ConvertSvgToImageSource(byte[] svgData)
    {
        using var svgStream = new MemoryStream(svgData);
        var svg = new SKSvg();
        svg.Load(svgStream!);

        // The cast truncates, so a 24.7 by 16.2 cull rectangle gives a 24 by 16 image.
        var svgWidth = (int)svg.Picture!.CullRect.Width;
        var svgHeight = (int)svg.Picture!.CullRect.Height;

        var bitmap = new SKBitmap(svgWidth, svgHeight, false);
        using var surface = SKSurface.Create(new SKImageInfo(bitmap.Width, bitmap.Height));
        var canvas = surface.Canvas;
        // Clearing to transparent keeps pixels that the SVG leaves uncovered see-through in the
        // PNG.
        canvas.Clear(SKColors.Transparent);
        canvas.DrawPicture(svg.Picture);
        surface.Canvas.Flush();

        bitmap = SKBitmap.FromImage(surface.Snapshot());
        var data = bitmap.Encode(SKEncodedImageFormat.Png, 100);
        var imageStream = new MemoryStream(data.ToArray());

        return ImageSource.FromStream(() => imageStream);
    }

    public object Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
    {
        if (value is not byte[] svgData)
        {
            return null;
        }

        return ConvertSvgToImageSource(svgData);
    }

    public object ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture)
    {
        throw new NotImplementedException();
    }
}
