/*
 * Loads SVG graphics from the app package as Skia pictures and caches them by key for the life of
 * the service instance. Audiogram points are mapped to a key built from the measurement type,
 * point flags and ear side.
 */
using ElvoRo.Interfaces;
using ElvoRo.Models.SubModels;
using SkiaSharp;
using SkiaSharp.Extended.Svg;

namespace ElvoRo.Services.Core
{
    public class ResourcesVectorGraphicService : IResourcesVectorGraphicService
    {
        /// <summary>
        /// Keys are resource names without the ".svg" extension. Entries are never removed.
        /// </summary>
        private readonly Dictionary<string, SKPicture> _graphicsCache = [];

        public async Task<SKPicture> GetGraphicAsync(Measurement measurement, Frequency frequency)
        {
            var resourceKey = GetGraphicKey(measurement, frequency);
            return await GetGraphicAsync(resourceKey);
        }

        /// <summary>
        /// On a cache miss the file "{key}.svg" is opened from the app package and parsed. Its
        /// picture is stored before being returned, so later calls skip the file.
        /// </summary>
        public async Task<SKPicture> GetGraphicAsync(string key)
        {
            if (_graphicsCache.TryGetValue(key, out var graphic))
            {
                return graphic;
            }

            var svg = await ReadResource($"{key}.svg");
            var pic = svg.Picture;

            _graphicsCache[key] = pic;

            return pic;
        }

        private static async Task<SKSvg> ReadResource(string resourcePath)
        {
            using var stream = await FileSystem.OpenAppPackageFileAsync(resourcePath);
            var svg = new SKSvg();
            svg.Load(stream);
            return svg;
        }

        /// <summary>
        /// Builds the key in four parts: type prefix, optional masked part, response part and side.
        /// For example, BoneConduction with Masked and NotAnswered on the Left gives
        /// "kl_dumbed_no_response_left". Any other type gives "ll_", and any side other than Left
        /// gives "right".
        /// </summary>
        private static string GetGraphicKey(Measurement measurement, Frequency frequency)
        {
            var resourceKey = measurement.Type switch
            {
                AudiogramType.BoneConduction => "kl_",
                _ => "ll_"
            };

            if (frequency.PointType.HasFlag(PointType.Masked))
            {
                resourceKey += "dumbed_";
            }

            if (frequency.PointType.HasFlag(PointType.NotAnswered) || frequency.PointType.HasFlag(PointType.NotMeasurable))
            {
                resourceKey += "no_response_";
            }
            else
            {
                resourceKey += "response_";
            }

            resourceKey += measurement.Side switch
            {
                AudiogrammSide.Left => "left",
                _ => "right"
            };

            return resourceKey;
        }
    }
}
