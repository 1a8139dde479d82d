/*
 * One audiogram measurement for a side and type, holding twelve Frequency properties, one for each
 * test frequency from 125 Hz to 12000 Hz. Each is a reference and may be null.
 */
namespace ElvoRo.Models.SubModels
{
    public class Measurement
    {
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
