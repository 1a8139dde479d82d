/*
 * Image formats numbered from 1, so default(ImageType), which is 0, matches no named member.
 */
namespace ElvoRo.Entities.SubEntities
{
    public enum ImageType
    {
        Svg = 1,
        Png = 2
    }
}
