/*
 * Product side with uppercase German labels; Left is zero and so the default.
 */
using System.ComponentModel;

namespace ElvoRo.Database.V2.Entities.SubEntities;
public enum ProductSide
{
    [Description(@"LINKS")]
    Left = 0,
    [Description(@"RECHTS")]
    Right = 1
}
