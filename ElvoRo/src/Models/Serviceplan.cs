/*
 * Holds one service plan entry with its texts and state colour, and derives a font size from the
 * period text length and line margins that differ on iOS.
 */
using ElvoRo.Styles;
using Microsoft.Maui;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Graphics;
using System;

namespace ElvoRo.Models
{
    public class Serviceplan
    {
        public DateTime Start { get; set; }
        public string TimeToStart { get; set; }
        public string PeriodDescription { get; set; }
        public string Category { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public string Duration { get; set; }
        public string StateComment { get; set; }
        public string StateColor { get; set; }
        public Color ColorStateComment { get; set; }
        /// <summary>
        /// Shorter period text gets a larger size: up to 12 characters gives 14, exactly 13 gives
        /// 12, 14 or 15 gives 11, and null or 16 or more gives 10.
        /// </summary>
        public double SizePeriodDescription
        {
            get
            {
                if (PeriodDescription != null)
                {
                    if (PeriodDescription.Length < 13)
                    {
                        return 14;
                    }
                    else if (PeriodDescription.Length < 14)
                    {
                        return 12;
                    }
                    else if (PeriodDescription.Length < 16)
                    {
                        return 11;
                    }
                }
                return 10;
            }
        }
        /// <summary>
        /// iOS gets no margin; other platforms get a bottom margin of -3.
        /// </summary>
        public Thickness MarginLineUp
        {
            get
            {
                if (DeviceInfo.Platform == DevicePlatform.iOS)
                {
                    return new Thickness(0, 0, 0, 0);
                }

                return new Thickness(0, 0, 0, -3);
            }
        }
        /// <summary>
        /// iOS gets no margin; other platforms get a top margin of -3.
        /// </summary>
        public Thickness MarginLineDown
        {
            get
            {
                if (DeviceInfo.Platform == DevicePlatform.iOS)
                {
                    return new Thickness(0, 0, 0, 0);
                }

                return new Thickness(0, -3, 0, 0);
            }
        }
    }
}
