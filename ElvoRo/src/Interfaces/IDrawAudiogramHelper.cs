/*
 * Renders an audiogram onto a SkiaSharp canvas of the given width and height.
 */
using ElvoRo.Models;
using SkiaSharp;

namespace ElvoRo.Interfaces;

public interface IDrawAudiogramHelper
{
    Task DrawAudiogramAsync(Audiogram audiogram, SKCanvas canvas, int width, int height);
}
