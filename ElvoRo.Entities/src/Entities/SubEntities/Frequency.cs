/*
 * One point: a dB value together with its PointType.
 */
namespace ElvoRo.Entities.SubEntities
{
    public class Frequency
    {
        public int dB { get; set; }

        public PointType PointType { get; set; }
    }
}
