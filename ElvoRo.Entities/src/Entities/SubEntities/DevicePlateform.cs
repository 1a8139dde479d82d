/*
 * Device platforms; Unknown = 0 is DeviceEntity's default Platform.
 */
namespace ElvoRo.Entities.SubEntities
{
    public enum DevicePlateform
    {
        Unknown = 0,
        Android = 1,
        iOS = 2
    }
}
