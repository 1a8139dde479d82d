/*
 * Renders an audiogram onto a SkiaSharp canvas. A background vector picture is scaled to the
 * target size, then each measurement allowed by the visibility flags is drawn frequency by
 * frequency as symbols joined by lines: blue for the left side, red otherwise, dashed for bone
 * conduction. Coordinates are worked out in background-picture units and multiplied by the scale
 * factors set in DrawAudiogramAsync, so DrawFrequency relies on that call having stored the canvas
 * and scales first. The previous point is kept in instance fields so each new point can be joined
 * to it.
 */
using ElvoRo.Interfaces;
using ElvoRo.Models;
using ElvoRo.Models.SubModels;
using SkiaSharp;
using Microsoft.Extensions.Logging;

namespace ElvoRo.Utils;

public class DrawAudiogramHelper : IDrawAudiogramHelper
{
    private readonly IResourcesVectorGraphicService _resourcesVectorGraphicService;
    private float _scaleX;
    private float _scaleY;
    private SKCanvas? _canvas;
    private SKMatrix _scalMatrix;
    /// <summary>
    /// Line ends stop this many symbol half-widths short of each point center; with a 10-pixel
    /// half-width the gap is 15 pixels.
    /// </summary>
    private readonly float _lineOffsetFactor = 1.5f;
    private readonly float _y_unit = 3.66f;
    private readonly float _y_start = 68.1f;
    private readonly float _x_logUnit = 73.4f;
    private readonly float _x_start = 44.5f;
    private readonly SKColor _blue = SKColor.Parse("#1818f6");
    private readonly SKColor _red = SKColor.Parse("#fd1811");

    /// <summary>
    /// Previous drawn point of the current measurement in canvas pixels, plus its dB; null before
    /// the first point, so no line leads into it.
    /// </summary>
    private float? _lastX = null;
    private float? _lastY = null;
    private int? _lastFrequency = null;

    public DrawAudiogramHelper(IResourcesVectorGraphicService resourcesVectorGraphicService)
    {
        _resourcesVectorGraphicService = resourcesVectorGraphicService;
    }

    public async Task DrawAudiogramAsync(Audiogram audiogram, SKCanvas canvas, int width, int height)
    {
        _canvas = canvas;
        _canvas!.Clear(SKColors.White);
        var hintergrund = await _resourcesVectorGraphicService.GetGraphicAsync("audiogram");

        // The scales map background-picture units to pixels; for example, a 600-unit-wide
        // background drawn at 1200 pixels gives _scaleX = 2.
        _scaleX = width / hintergrund.CullRect.Width;
        _scaleY = height / hintergrund.CullRect.Height;
        _scalMatrix = SKMatrix.CreateScale(_scaleX, _scaleY);
        _canvas!.DrawPicture(hintergrund, ref _scalMatrix);

        // The side flags and the air/bone flags filter independently, so a measurement is drawn
        // only if both its side and its type are visible.
        foreach (var measurement in audiogram.Measurements)
        {
            if (!audiogram.IsLeftVisible && measurement.Side == AudiogrammSide.Left)
                continue;

            if (!audiogram.IsRightVisible && measurement.Side == AudiogrammSide.Right)
                continue;

            if (!audiogram.IsLLVisible && measurement.Type == AudiogramType.AirConduction)
                continue;

            if (!audiogram.IsKLVisible && measurement.Type == AudiogramType.BoneConduction)
                continue;

            // For bone-conduction measurements this finds the same side's air-conduction
            // measurement, so that overlapping symbols can be suppressed.
            var correspondingLLMeasurement = GerCorrespondingLLMeasurement(audiogram, measurement);

            // X advances one _x_logUnit per step of the octave series from 125 Hz, with half steps
            // for in-between frequencies; 1000 Hz lands at 44.5 + 3 × 73.4 = 264.7 units.
            await DrawFrequency(measurement, _x_start, measurement.Hz125, correspondingLLMeasurement?.Hz125);
            await DrawFrequency(measurement, _x_start + 1 * _x_logUnit, measurement.Hz250, correspondingLLMeasurement?.Hz250);
            await DrawFrequency(measurement, _x_start + 2 * _x_logUnit, measurement.Hz500, correspondingLLMeasurement?.Hz500);
            await DrawFrequency(measurement, _x_start + 2.5f * _x_logUnit, measurement.Hz750, correspondingLLMeasurement?.Hz750);
            await DrawFrequency(measurement, _x_start + 3 * _x_logUnit, measurement.Hz1000, correspondingLLMeasurement?.Hz1000);
            await DrawFrequency(measurement, _x_start + 3.5f * _x_logUnit, measurement.Hz1500, correspondingLLMeasurement?.Hz1500);
            await DrawFrequency(measurement, _x_start + 4 * _x_logUnit, measurement.Hz2000, correspondingLLMeasurement?.Hz2000);
            await DrawFrequency(measurement, _x_start + 4.5f * _x_logUnit, measurement.Hz3000, correspondingLLMeasurement?.Hz3000);
            await DrawFrequency(measurement, _x_start + 5 * _x_logUnit, measurement.Hz4000, correspondingLLMeasurement?.Hz4000);
            await DrawFrequency(measurement, _x_start + 5.5f * _x_logUnit, measurement.Hz6000, correspondingLLMeasurement?.Hz6000);
            await DrawFrequency(measurement, _x_start + 6 * _x_logUnit, measurement.Hz8000, correspondingLLMeasurement?.Hz8000);
            await DrawFrequency(measurement, _x_start + 6.5f * _x_logUnit, measurement.Hz12000, correspondingLLMeasurement?.Hz12000);
            await DrawFrequency(measurement, _x_start + 7 * _x_logUnit, null, null);

            // Resetting the previous point keeps the next measurement's first point from being
            // joined to this one's last.
            _lastX = null;
            _lastY = null;
            _lastFrequency = null;
        }
    }

    /// <summary>
    /// Returns the first air-conduction measurement of the same side, but only for bone conduction
    /// while air conduction is visible. Otherwise it returns null, which later means the point is
    /// always drawn.
    /// </summary>
    private static Measurement? GerCorrespondingLLMeasurement(Audiogram audiogram, Measurement measurement)
    {
        return measurement.Type == AudiogramType.BoneConduction && audiogram.IsLLVisible
            ? audiogram.Measurements.FirstOrDefault(x => x.Type == AudiogramType.AirConduction && x.Side == measurement.Side)
            : null;
    }

    public static int GetDifference(int value1, int value2)
    {
        return Math.Abs(value1 - value2);
    }

    /// <summary>
    /// Hides a bone-conduction symbol within 5 dB of the matching air-conduction value: KL 30 with
    /// LL 35 differs by 5 and is not drawn, while KL 30 with LL 36 is drawn. The connecting line is
    /// drawn either way.
    /// </summary>
    public static bool ShouldDrawPoint(Frequency KLfrequency, Frequency? LLfrequency)
    {
        if (LLfrequency == null)
        {
            return true;
        }

        var difference = GetDifference(KLfrequency.dB, LLfrequency.dB);

        return difference > 5;
    }

    public async Task DrawFrequency(Measurement measurement, float x, Frequency? frequency, Frequency? correspondingLLFrequency = null)
    {
        // A missing frequency draws nothing and leaves the previous point in place, so the line
        // bridges the gap; for example, 500 Hz joins straight to 1000 Hz when 750 Hz is absent.
        if (frequency == null)
        {
            return;
        }

        if (_lastFrequency != null)
        {
            // Not-answered or not-measurable points are placed at the previous point's dB, which
            // also overwrites dB on the passed model object; the first point of a measurement
            // keeps its own value.
            if (frequency.PointType.HasFlag(PointType.NotAnswered) || frequency.PointType.HasFlag(PointType.NotMeasurable))
            {
                frequency.dB = _lastFrequency.Value;
            }
        }

        // Higher dB moves the point down: 20 dB gives 68.1 + 20 × 3.66 = 141.3 units before
        // scaling.
        var y = _y_start + frequency.dB * _y_unit;
        var paint = new SKPaint()
        {
            Style = SKPaintStyle.Stroke,
            StrokeWidth = 3,
            IsAntialias = true,
            Color = measurement.Side == AudiogrammSide.Left ? _blue : _red
        };

        var cx = x * _scaleX;
        var cy = y * _scaleY;

        var shouldDrawPoint = ShouldDrawPoint(frequency, correspondingLLFrequency);
        var picture = await _resourcesVectorGraphicService.GetGraphicAsync(measurement, frequency);
        DrawPointAndLine(paint, picture, cx, cy, shouldDrawPoint, measurement.Type == AudiogramType.BoneConduction);

        _lastX = cx;
        _lastY = cy;
        _lastFrequency = frequency.dB;
    }

    private void DrawPointAndLine(SKPaint paint, SKPicture picture, float cx, float cy, bool shouldDrawPoint, bool isDashLine)
    {
#pragma warning disable CA1416 // Plattformkompatibilität überprüfen
        // Half the scaled symbol size, used both to center the symbol on the point and to shorten
        // the connecting line.
        var width = picture.CullRect.Width * _scaleX / 2;
        var height = picture.CullRect.Height * _scaleY / 2;

        if (shouldDrawPoint)
        {
            // Translating to the symbol's top-left corner, drawing with the scale matrix and
            // translating back leaves the canvas transform as it was for later draws.
            _canvas!.Translate(cx - width, cy - height);
            _canvas.DrawPicture(picture, ref _scalMatrix);
            _canvas.Translate(-cx + width, -cy + height);
        }

        if (_lastX == null || _lastY == null)
        {
            return;
        }

        // This is the angle in radians from the previous point to this one. The line starts
        // forward of the previous point and ends short of this one along that angle, so it doesn't
        // overlap either symbol.
        var degree = Math.Atan2(cy - (float)_lastY, cx - (float)_lastX);

        var cosRad = Math.Cos(degree);
        var sinRad = Math.Sin(degree);
        var cosRad1 = Math.Cos(degree + Math.PI);
        var sinRad1 = Math.Sin(degree + Math.PI);

        var lineOffsetFactorWidth = width * _lineOffsetFactor;
        var lineOffsetFactorHeight = width * _lineOffsetFactor;

        var lineX1 = (cosRad * lineOffsetFactorWidth) + (float)_lastX;
        var lineY1 = (sinRad * lineOffsetFactorHeight) + (float)_lastY;
        var lineX2 = (cosRad1 * lineOffsetFactorWidth) + cx;
        var lineY2 = (sinRad1 * lineOffsetFactorHeight) + cy;

        if (isDashLine)
        {
            // Bone conduction uses a 3-on, 3-off dash; DrawFrequency builds a new paint per point,
            // so the effect stays off air-conduction lines.
            paint.PathEffect = SKPathEffect.CreateDash(new float[] { 3, 3 }, 0);
        }
        _canvas!.DrawLine((float)lineX1, (float)lineY1, (float)lineX2, (float)lineY2, paint);
#pragma warning restore CA1416 // Plattformkompatibilität überprüfen
    }
}
