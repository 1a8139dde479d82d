/*
 * Device form factors; Unknown = 0 is DeviceEntity's default Idiom.
 */
namespace ElvoRo.Entities.SubEntities
{
    public enum DeviceIdiom
    {
        Unknown = 0,
        Phone = 1,
        Tablet = 2
    }
}
