/*
 * Physical or virtual device; Unknown = 0 is DeviceEntity's default Type.
 */
namespace ElvoRo.Entities.SubEntities
{
    public enum DeviceType
    {
        Unknown = 0,
        Physical = 1,
        Virtual = 2
    }
}
