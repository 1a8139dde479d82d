/*
 * Loads SkiaSharp pictures by measurement and frequency or by a string key; null is possible.
 */
using ElvoRo.Models.SubModels;
using SkiaSharp;

namespace ElvoRo.Interfaces;

public interface IResourcesVectorGraphicService
{
    Task<SKPicture?> GetGraphicAsync(Measurement measurement, Frequency frequency);

    Task<SKPicture?> GetGraphicAsync(string key);
}
