/*
 * Exposes a canvas view's InvalidateSurface so callers can request a redraw.
 */
namespace ElvoRo.Interfaces;

public interface ISKCanvasView
{
    void InvalidateSurface();
}
