/*
 * Screen size buckets from extra small to extra large; zero means unknown.
 */
namespace ElvoRo.MarkupExtension;

public enum ScreenSize
{
    Unknow = 0,
    ExtraSmall = 1,
    Small = 2,
    Medium = 3,
    Large = 4,
    ExtraLarge = 5,
}
