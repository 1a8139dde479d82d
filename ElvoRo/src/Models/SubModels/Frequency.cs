/*
 * One audiogram point: a level in dB and its PointType.
 */
namespace ElvoRo.Models.SubModels
{
    public class Frequency
    {
        public int dB { get; set; }
        public PointType PointType { get; set; }
    }
}
