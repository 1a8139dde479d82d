/*
 * Product side, left zero and right one, with uppercase German Description labels.
 */
using System.ComponentModel;

namespace ElvoRo.Models.SubModels;

public enum ProductSide
{
    [Description("LINKS")]
    Left = 0,
    
    [Description("RECHTS")]
    Right = 1
}
