// Stand-in for SkiaSharp.Extended.Svg (not served here): loads an SVG into a SkiaSharp picture
// through Svg.Skia.
namespace SkiaSharp.Extended.Svg;

public class SKSvg
{
    /// <summary>
    /// Owns the picture; kept so the picture lives as long as this object.
    /// </summary>
    private readonly global::Svg.Skia.SKSvg _svg = new();

    public SKPicture? Picture => _svg.Picture;

    public SKPicture? Load(Stream stream) => _svg.Load(stream);
}
