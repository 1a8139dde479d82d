/*
 * Stores one measurement for a side and a type, with a Frequency entry at each of twelve fixed
 * frequencies from 125 Hz to 12000 Hz. Each frequency is its own property rather than a list
 * entry, so a frequency without a value is simply null.
 */
using System;
namespace ElvoRo.Entities.SubEntities
{
    public class Measurement
    {
        public Guid Id { get; set; }
        public AudiogrammSide Side { get; set; }

        public AudiogramType Type { get; set; }

        public Frequency Hz125 { get; set; }

        public Frequency Hz250 { get; set; }

        public Frequency Hz500 { get; set; }

        public Frequency Hz750 { get; set; }

        public Frequency Hz1000 { get; set; }

        public Frequency Hz1500 { get; set; }

        public Frequency Hz2000 { get; set; }

        public Frequency Hz3000 { get; set; }

        public Frequency Hz4000 { get; set; }

        public Frequency Hz6000 { get; set; }

        public Frequency Hz8000 { get; set; }
        public Frequency Hz12000 { get; set; }
    }
}
