/*
 * Implements a XAML markup extension that picks one of up to five per-size values, or DefaultSize,
 * according to how large the device display is, and converts it to the target property's type. The
 * screen class is worked out from IDeviceService dimensions against a fixed table of reference
 * displays. It is cached in a static field shared by every instance until ResetCurrentScreenSize
 * clears it. ProvideValue resolves the target BindableProperty and accepts only double, GridLength
 * and Thickness targets. It then picks the value and converts it; any exception on the way is
 * logged and the result becomes null.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Graphics;
using ElvoRo.Interfaces;
using Microsoft.Extensions.Logging;

namespace ElvoRo.MarkupExtension
{
    public class OnScreenSize : IMarkupExtension
    {
        /// <summary>
        /// XAML builds markup extensions through a parameterless constructor, so the device service
        /// is fetched from App.GetService here; the other constructor takes one directly.
        /// </summary>
        public OnScreenSize()
        {
            _deviceService = App.GetService<IDeviceService>();
        }

        public OnScreenSize(IDeviceService deviceService)
        {
            _deviceService = deviceService;
        }

        /// <summary>
        /// Shared by all instances: the first CurrentScreenSize read classifies the device and
        /// later reads reuse that result; Unknow means not yet classified.
        /// </summary>
        private static ScreenSize _currentScreenSize = ScreenSize.Unknow;

        public static void ResetCurrentScreenSize()
        {
            _currentScreenSize = ScreenSize.Unknow;
        }

        /// <summary>
        /// If the device is smaller than every reference display, nothing matches, the field stays
        /// Unknow and each read runs the classification again; height is passed before width to
        /// match InitializeScreenSize's parameter order.
        /// </summary>
        public ScreenSize CurrentScreenSize 
        { 
            get
            {
                if (_currentScreenSize == ScreenSize.Unknow)
                {
                    InitializeScreenSize(_deviceService.DisplayHeight, _deviceService.DisplayWidth);
                }
                return _currentScreenSize;
            } 
        }
        
        public object DefaultSize { get; set; }

        /// <summary>
        /// Each of the five size properties reads and writes one pre-seeded dictionary slot; a slot
        /// left null falls back to DefaultSize when the value is picked.
        /// </summary>
        public object ExtraSmall
        {
            get
            {
                return _markupValuesPerScreenSize[ScreenSize.ExtraSmall];
            }
            set { _markupValuesPerScreenSize[ScreenSize.ExtraSmall] = value; }
        }

        public object Small 
        {
            get
            {
                return _markupValuesPerScreenSize[ScreenSize.Small];
            }
            set { _markupValuesPerScreenSize[ScreenSize.Small] = value; }
        }

        public object Medium
        {
            get
            {
                return _markupValuesPerScreenSize[ScreenSize.Medium];
            }
            set { _markupValuesPerScreenSize[ScreenSize.Medium] = value; }
        } 

        public object Large
        {
            get
            {
                return _markupValuesPerScreenSize[ScreenSize.Large];
            }
            set { _markupValuesPerScreenSize[ScreenSize.Large] = value; }
        } 
        
        public object ExtraLarge
        {
            get
            {
                return _markupValuesPerScreenSize[ScreenSize.ExtraLarge];
            }
            set { _markupValuesPerScreenSize[ScreenSize.ExtraLarge] = value; }
        }

        /// <summary>
        /// Every failure is logged and the markup yields null instead of throwing, including a
        /// missing target, an unsupported type, a missing DefaultSize and unparsable text.
        /// </summary>
        public object ProvideValue(IServiceProvider serviceProvider)
        {
            try
            {
                return ProvideValueInternal(serviceProvider);
            }
            catch (Exception ex)
            {
                var logger = App.GetService<ILogger>();
                logger?.LogError(ex, "Exception bei MarkupExtension für Adaptive-UI.");
                return null;
            }
        }

        public object ProvideValueInternal(IServiceProvider serviceProvider)
        {
            IProvideValueTarget service = serviceProvider?.GetService<IProvideValueTarget>();

            if (service == null)
            {
                throw new ArgumentException("Invalid Parameter", nameof(serviceProvider));
            }

            IProvideValueTarget provideValueTarget = (IProvideValueTarget) service;
            // Only BindableProperty targets work; for any other target the cast gives null and
            // this throws.
            Type targetType = (provideValueTarget.TargetProperty as BindableProperty)?.ReturnType ?? throw new InvalidOperationException("Unable to determine the target property type.");

            CheckTargetType(targetType);

            var value = GetValueForCurrentScreenSize();
            return CastValue(value, targetType, (provideValueTarget.TargetProperty as BindableProperty).PropertyName);
        }

        private static object CastValue(object value, Type targetType, string propertyName)
        {
            if (targetType != null)
            {
                if (targetType == typeof(GridLength))
                {
                    return ConvertToGridLength(value);
                }

                if (targetType == typeof(Thickness))
                {
                    return ConvertToThickness(value);
                }

                if (targetType == typeof(double))
                {
                    // Matched by property name only, so any double property called FontSize goes
                    // through FontSizeConverter; other doubles need invariant-culture numeric text
                    // such as "12.5".
                    if (propertyName == nameof(Span.FontSize))
                    {
                        return new FontSizeConverter().ConvertFrom(value);
                    }

                    return Convert.ToDouble(value, CultureInfo.InvariantCulture);
                }
            }

            throw new ArgumentException("Type " + targetType.Name + " nicht unterstützt.");
        }

        private static GridLength ConvertToGridLength(object value)
        {
            switch (value.ToString())
            {
                case "auto": return GridLength.Auto;
                case "*": return GridLength.Star;
                default: return new GridLength(Convert.ToDouble(value, CultureInfo.InvariantCulture));
            }
        }

        private static Thickness ConvertToThickness(object value)
        {
            // Values are comma-separated invariant numbers: "10" gives 10 on all sides, "10,5"
            // gives 10 left and right and 5 top and bottom, and four values map to left, top,
            // right, bottom.
            var split = value.ToString().Split(',').Select(s => double.Parse(s, CultureInfo.InvariantCulture)).ToList();
            switch (split.Count)
            {
                case 1: return new Thickness(split[0]);
                case 2: return new Thickness(split[0], split[1]);
                case 4: return new Thickness(split[0], split[1], split[2], split[3]);
            }

            // A count of three, or more than four, ends here with an all-zero Thickness.
            return new Thickness();
        }

        private static void CheckTargetType(Type targetType)
        {
            if (targetType != null)
            {
                if (targetType == typeof(double))
                {
                    return;
                }

                if (targetType == typeof(GridLength))
                {
                    return;
                }

                if (targetType == typeof(Thickness))
                {
                    return;
                }
            }

            throw new ArgumentException("Type " + targetType.Name + " nicht unterstützt.");
        }

        /// <summary>
        /// Reference displays are given as width then height; the two ExtraLarge entries cover a
        /// tall portrait shape and a wide one.
        /// </summary>
        private static readonly List<Display> _availableDisplays = new List<Display>()
        {
            new Display(480, 800, ScreenSize.ExtraSmall),
            new Display(720, 1280, ScreenSize.Small),
            new Display(828, 1792, ScreenSize.Medium),
            new Display(1284, 2778, ScreenSize.Large),
            new Display(1440, 3200, ScreenSize.ExtraLarge),
            new Display(2732, 2048, ScreenSize.ExtraLarge)
        };

        /// <summary>
        /// All five keys start as null so the getters never hit a missing key; Unknow has no entry,
        /// so an unclassified device falls through to DefaultSize.
        /// </summary>
        private readonly ConcurrentDictionary<ScreenSize, object> _markupValuesPerScreenSize =
            new ConcurrentDictionary<ScreenSize, object>(new[]
            {
                new KeyValuePair<ScreenSize, object>(ScreenSize.ExtraSmall, null),
                new KeyValuePair<ScreenSize, object>(ScreenSize.Small, null),
                new KeyValuePair<ScreenSize, object>(ScreenSize.Medium, null),
                new KeyValuePair<ScreenSize, object>(ScreenSize.Large, null),
                new KeyValuePair<ScreenSize, object>(ScreenSize.ExtraLarge, null)
            });
        private readonly IDeviceService _deviceService;

        private object GetValueForCurrentScreenSize()
        {
            if (DefaultSize == null)
            {
                throw new XamlParseException("OnScreenExtension requires a DefaultSize set.");
            }

            // With Small set to 10 and DefaultSize 12, a Small device gets 10, while a Medium
            // device, whose slot is null, gets 12.
            if (_markupValuesPerScreenSize.TryGetValue(CurrentScreenSize, out var value))
            {
                return value != null ? value : DefaultSize;
            }

            return DefaultSize;
        }

        private static void InitializeScreenSize(double deviceHeight, double deviceWidth)
        {
            try
            {
                // Entries are tried in descending ScreenSize order, then by width and height, and
                // the first one the device reaches in both dimensions wins; a 1080 by 2400 device
                // reaches only the 480x800, 720x1280 and 828x1792 entries.
                foreach (var display in _availableDisplays.OrderByDescending(x => x.ScreenSize)
                    .ThenByDescending(x => x.Width).ThenByDescending(x => x.Height))
                {
                    if (deviceWidth >= display.Width && deviceHeight >= display.Height)
                    {
                        _currentScreenSize = display.ScreenSize;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                var logger = App.GetService<ILogger>();
                logger?.LogError(ex, "InitializeScreenSize.");
                // Falling back to Medium also stops later reads from retrying the classification.
                _currentScreenSize = ScreenSize.Medium;
            }
        }
    }
}
