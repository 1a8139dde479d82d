/*
 * Image formats; no member is zero, so default(ImageType) has no name.
 */
namespace ElvoRo.Database.V2.Entities.SubEntities;

public enum ImageType
{
    Svg = 1,
    Png = 2
}
