/*
 * Sides with upper-case German Description labels; Left, implicitly 0, is the default.
 */
using System.ComponentModel;

namespace ElvoRo.Entities.SubEntities
{
    public enum ProductSide
    {
        [Description("LINKS")]
        Left,
        [Description("RECHTS")]
        Right
    }
}
