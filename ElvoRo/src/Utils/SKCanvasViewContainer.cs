/*
 * Holds an optional SkiaSharp canvas view and passes redraw requests to it, ignoring them while
 * none is set.
 */
using ElvoRo.Interfaces;
using SkiaSharp.Views.Maui.Controls;

namespace ElvoRo.Utils;

public class SKCanvasViewContainer : ISKCanvasView
{
    public SKCanvasView? Canvas { get; set; }

    public void InvalidateSurface()
    {
        Canvas?.InvalidateSurface();
    }
}
