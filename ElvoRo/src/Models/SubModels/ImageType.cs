/*
 * Image formats numbered from one, so zero matches no member.
 */
namespace ElvoRo.Models.SubModels;

public enum ImageType
{
    Svg = 1,
    Png = 2
}
